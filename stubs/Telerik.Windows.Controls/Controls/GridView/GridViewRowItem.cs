// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the base of a grid's rows.
namespace Telerik.Windows.Controls.GridView
{
    using System.Collections.Generic;

    /// <summary>
    /// A row of a grid with its cells.
    /// </summary>
    public class GridViewRowItem : RadRowItem
    {
        /// <summary>
        /// The row's cells, one per shown column.
        /// </summary>
        public IList<GridViewCellBase> Cells { get; } = new List<GridViewCellBase>();
    }
}
