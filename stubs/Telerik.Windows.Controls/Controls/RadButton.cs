// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the button.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A push button.
    /// </summary>
    public class RadButton : Button
    {
    }
}
