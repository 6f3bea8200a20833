// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag event data.
namespace Telerik.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// A drag over, onto or out of an element.
    /// </summary>
    public class DragEventArgs : EventArgs
    {
        private readonly System.Windows.DragEventArgs inner;

        internal DragEventArgs(System.Windows.DragEventArgs inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// The dragged payload.
        /// </summary>
        public object Data => this.inner.Data;

        /// <summary>
        /// What the drop would do.
        /// </summary>
        public DragDropEffects Effects
        {
            get => this.inner.Effects;
            set => this.inner.Effects = value;
        }

        /// <summary>
        /// Whether the event was handled.
        /// </summary>
        public bool Handled
        {
            get => this.inner.Handled;
            set => this.inner.Handled = value;
        }

        /// <summary>
        /// The mouse position relative to an element.
        /// </summary>
        public Point GetPosition(IInputElement relativeTo) => this.inner.GetPosition(relativeTo);
    }
}
