// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag feedback event data.
namespace Telerik.Windows.DragDrop
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Lets the drag source set the cursor.
    /// </summary>
    public class GiveFeedbackEventArgs : EventArgs
    {
        private readonly System.Windows.GiveFeedbackEventArgs inner;

        internal GiveFeedbackEventArgs(System.Windows.GiveFeedbackEventArgs inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// What the drop would do.
        /// </summary>
        public DragDropEffects Effects => this.inner.Effects;

        /// <summary>
        /// Whether the event was handled.
        /// </summary>
        public bool Handled
        {
            get => this.inner.Handled;
            set => this.inner.Handled = value;
        }

        /// <summary>
        /// Shows the given cursor instead of the default ones.
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            this.inner.UseDefaultCursors = false;
            Mouse.SetCursor(cursor);
        }
    }
}
