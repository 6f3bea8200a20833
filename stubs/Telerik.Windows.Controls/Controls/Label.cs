// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the label.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class Label : System.Windows.Controls.Label
    {
    }
}
