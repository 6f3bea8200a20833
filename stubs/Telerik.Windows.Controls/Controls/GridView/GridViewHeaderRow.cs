// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid header row.
namespace Telerik.Windows.Controls.GridView
{
    using System.Collections.Generic;

    /// <summary>
    /// The row of column headers.
    /// </summary>
    public class GridViewHeaderRow : RadRowItem
    {
        /// <summary>
        /// The header cells, one per column.
        /// </summary>
        public IList<GridViewHeaderCell> Cells { get; } = new List<GridViewHeaderCell>();
    }
}
