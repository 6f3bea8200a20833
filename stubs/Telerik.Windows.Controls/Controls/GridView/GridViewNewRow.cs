// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the row for a new item.
namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The row where a new item is entered.
    /// </summary>
    public class GridViewNewRow : GridViewRowItem
    {
    }
}
