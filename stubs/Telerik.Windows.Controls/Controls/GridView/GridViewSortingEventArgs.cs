// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the sorting event data.
namespace Telerik.Windows.Controls.GridView
{
    using System;

    /// <summary>
    /// A column about to be sorted; Cancel keeps the order.
    /// </summary>
    public class GridViewSortingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public GridViewSortingEventArgs(GridViewColumn column, SortingState oldSortingState, SortingState newSortingState)
        {
            this.Column = column;
            this.OldSortingState = oldSortingState;
            this.NewSortingState = newSortingState;
        }

        /// <summary>
        /// The column.
        /// </summary>
        public GridViewColumn Column { get; }

        /// <summary>
        /// The state before.
        /// </summary>
        public SortingState OldSortingState { get; }

        /// <summary>
        /// The state asked for.
        /// </summary>
        public SortingState NewSortingState { get; set; }

        /// <summary>
        /// Whether to keep the order.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
