// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the footer row.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The row of column footers.
    /// </summary>
    public class GridViewFooterRow : GridViewRowItem
    {
    }
}
