// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the ribbon drop-down button.
namespace Telerik.Windows.Controls.Ribbon
{
    using System.Windows;

    /// <summary>
    /// A drop-down button of a ribbon, with a second text row.
    /// </summary>
    public class RadRibbonDropDownButton : RadDropDownButton
    {
        /// <summary>
        /// The second line of the button's text.
        /// </summary>
        public static readonly DependencyProperty TextRow2Property = DependencyProperty.Register(nameof(TextRow2), typeof(string), typeof(RadRibbonDropDownButton));

        /// <summary>
        /// The second line of the button's text.
        /// </summary>
        public string TextRow2
        {
            get => (string)this.GetValue(TextRow2Property);
            set => this.SetValue(TextRow2Property, value);
        }
    }
}
