// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the masked numeric input.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A text box for a number.
    /// </summary>
    public class RadMaskedNumericInput : TextBox
    {
    }
}
