// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag completed event data.
namespace Telerik.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// A drag that ended.
    /// </summary>
    public class DragDropCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public DragDropCompletedEventArgs(object data, DragDropEffects effects)
        {
            this.Data = data;
            this.Effects = effects;
        }

        /// <summary>
        /// The payload.
        /// </summary>
        public object Data { get; }

        /// <summary>
        /// What the drop did.
        /// </summary>
        public DragDropEffects Effects { get; }
    }
}
