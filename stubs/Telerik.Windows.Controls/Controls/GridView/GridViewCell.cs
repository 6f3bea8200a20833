// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid data cell.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A data cell.
    /// </summary>
    public class GridViewCell : GridViewCellBase
    {
        /// <summary>
        /// Whether the cell is the current one.
        /// </summary>
        public bool IsCurrent { get; set; }
    }
}
