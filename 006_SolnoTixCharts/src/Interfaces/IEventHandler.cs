using System;
using System.Windows;
using System.Windows.Input;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface which manages all mouse and keyboard events in the chart. 
    /// </summary>
    public interface IEventHandler
    {
        /// <summary>
        /// Gets or sets the frame identifier.
        /// </summary>
        /// <value>
        /// The frame identifier.
        /// </value>
        Guid FrameId { get; set; }

        /// <summary>
        /// Called when [mouse left button down].
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="element">The element.</param>
        void OnMouseLeftButtonDown(Point point, IInputElement element);

        /// <summary>
        /// Called when [mouse right button down].
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="leftButton">The left button state.</param>
        void OnMouseRightButtonDown(Point point, MouseButtonState leftButton);

        /// <summary>
        /// Called when [mouse left button up].
        /// </summary>
        /// <param name="point">The point.</param>
        void OnMouseLeftButtonUp(Point point);

        /// <summary>
        /// Called when [mouse move].
        /// </summary>
        /// <param name="point">The point.</param>
        void OnMouseMove(Point point);

        /// <summary>
        /// Called when [mouse leave].
        /// </summary>
        void OnMouseLeave();

        /// <summary>
        /// Called when [mouse wheel].
        /// </summary>
        /// <param name="delta">The delta.</param>
        void OnMouseWheel(int delta);

        /// <summary>
        /// Called when [key down].
        /// </summary>
        /// <param name="key">The key.</param>
        void OnKeyDown(Key key);
    }
}
