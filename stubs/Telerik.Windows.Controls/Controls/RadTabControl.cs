// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tab control.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A tab control.
    /// </summary>
    public class RadTabControl : TabControl
    {
    }
}
