/*
 * Tracks crosshair state across frames: whether it is visible, the frame and point of the
 * key-down, and the frame and point of the latest move. ResetKeyDown clears the key-down state.
 */
using System;
using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    public interface ICrossHairService
    {
        bool IsVisible { get; set; }
        Guid GetPressedFrame();
        void SetKeyDownPosition( Guid frameId, Point point );
        Point? GetKeyDownPoint();
        void ResetKeyDown();
        void SetPosition( Guid frameId, Point? point );
        Guid GetMovedFrame();
        Point? GetPositionPoint();
    }
}
