// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid row panel.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Controls;

    /// <summary>
    /// The panel that lays out a grid's rows.
    /// </summary>
    public class GridViewVirtualizingPanel : VirtualizingStackPanel
    {
    }
}
