// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the data column.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A column showing a property of the items.
    /// </summary>
    public class GridViewDataColumn : Telerik.Windows.Controls.GridView.GridViewBoundColumnBase
    {
    }
}
