// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tab item.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A tab of a tab control.
    /// </summary>
    public class RadTabItem : TabItem
    {
    }
}
