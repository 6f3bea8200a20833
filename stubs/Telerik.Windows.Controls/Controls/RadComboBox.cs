// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the combo box.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A drop-down list.
    /// </summary>
    public class RadComboBox : ComboBox
    {
    }
}
