// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the menu item.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// An item of a menu or context menu.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        /// <summary>
        /// Whether the item is drawn as a separator line.
        /// </summary>
        public static readonly DependencyProperty IsSeparatorProperty = DependencyProperty.Register(nameof(IsSeparator), typeof(bool), typeof(RadMenuItem));

        /// <summary>
        /// Whether the item is drawn as a separator line.
        /// </summary>
        public bool IsSeparator
        {
            get => (bool)this.GetValue(IsSeparatorProperty);
            set => this.SetValue(IsSeparatorProperty, value);
        }
    }
}
