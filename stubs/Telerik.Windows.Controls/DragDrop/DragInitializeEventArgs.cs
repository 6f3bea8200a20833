// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag start event data.
namespace Telerik.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// A drag about to start: the handler sets the payload and allowed effects, or leaves Data null to cancel.
    /// </summary>
    public class DragInitializeEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public DragInitializeEventArgs(object originalSource, Point relativeStartPoint)
        {
            this.OriginalSource = originalSource;
            this.RelativeStartPoint = relativeStartPoint;
        }

        /// <summary>
        /// The element the mouse pressed.
        /// </summary>
        public object OriginalSource { get; }

        /// <summary>
        /// Where the mouse pressed, relative to the source.
        /// </summary>
        public Point RelativeStartPoint { get; }

        /// <summary>
        /// The payload.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// What the drop may do.
        /// </summary>
        public DragDropEffects AllowedEffects { get; set; } = DragDropEffects.All;

        /// <summary>
        /// What to show while dragging.
        /// </summary>
        public object DragVisual { get; set; }

        /// <summary>
        /// Offset of the drag visual from the mouse.
        /// </summary>
        public Point DragVisualOffset { get; set; }

        /// <summary>
        /// Whether the event was handled.
        /// </summary>
        public bool Handled { get; set; }
    }
}
