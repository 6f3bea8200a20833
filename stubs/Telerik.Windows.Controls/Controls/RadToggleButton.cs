// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the toggle button.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// A button that stays pressed until pressed again.
    /// </summary>
    public class RadToggleButton : ToggleButton
    {
    }
}
