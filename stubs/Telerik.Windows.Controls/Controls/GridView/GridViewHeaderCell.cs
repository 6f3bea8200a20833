// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid header cell.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A header cell.
    /// </summary>
    public class GridViewHeaderCell : GridViewCellBase
    {
    }
}
