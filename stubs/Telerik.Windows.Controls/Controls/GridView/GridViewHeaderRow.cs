// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid header row.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The row of column headers.
    /// </summary>
    public class GridViewHeaderRow : GridViewRowItem
    {
    }
}
