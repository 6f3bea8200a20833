// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column sort descriptor.
namespace Telerik.Windows.Controls.GridView
{
    using System.ComponentModel;
    using Telerik.Windows.Data;

    /// <summary>
    /// Sorts by a column.
    /// </summary>
    public class ColumnSortDescriptor : ISortDescriptor
    {
        /// <summary>
        /// The column sorted by.
        /// </summary>
        public GridViewColumn Column { get; set; }

        /// <summary>
        /// The direction.
        /// </summary>
        public ListSortDirection SortDirection { get; set; }
    }
}
