// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): one step of a ribbon group's resizing.
namespace Telerik.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// One size a ribbon group takes as the ribbon narrows.
    /// </summary>
    public class GroupVariant : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="Variant"/> property.
        /// </summary>
        public static readonly DependencyProperty VariantProperty =
            DependencyProperty.Register(nameof(Variant), typeof(RibbonGroupVariant), typeof(GroupVariant), new PropertyMetadata(RibbonGroupVariant.Large));

        /// <summary>
        /// Gets or sets the size of the group.
        /// </summary>
        public RibbonGroupVariant Variant
        {
            get => (RibbonGroupVariant)this.GetValue(VariantProperty);
            set => this.SetValue(VariantProperty, value);
        }
    }
}
