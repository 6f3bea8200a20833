// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid cell base.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Controls;

    /// <summary>
    /// A cell of a grid.
    /// </summary>
    public class GridViewCellBase : ContentControl
    {
        /// <summary>
        /// The column of the cell.
        /// </summary>
        public Telerik.Windows.Controls.GridViewColumn Column { get; set; }
    }
}
