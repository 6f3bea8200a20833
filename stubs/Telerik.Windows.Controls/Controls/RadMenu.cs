// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the menu.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A menu bar.
    /// </summary>
    public class RadMenu : Menu
    {
    }
}
