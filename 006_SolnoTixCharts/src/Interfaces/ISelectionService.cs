/*
 * Per-frame selection contract: SetStart records frame, type and first point, and SetEnd supplies
 * the opposite point.
 */
using System;
using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    public interface ISelectionService
    {
        bool HasSelection(Guid frameId);

        Selection Selection { get; }

        void SetStart(Guid frameId, SelectionType type, Point start);

        void SetEnd(Point end);

        void Clear();
    }
}
