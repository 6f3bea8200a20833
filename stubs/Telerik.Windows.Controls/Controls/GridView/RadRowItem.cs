// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the row item base.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A row of an items control.
    /// </summary>
    public class RadRowItem : Control
    {
        /// <summary>
        /// Whether the row is selected.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(RadRowItem));

        /// <summary>
        /// Whether the row is current.
        /// </summary>
        public static readonly DependencyProperty IsCurrentProperty = DependencyProperty.Register(nameof(IsCurrent), typeof(bool), typeof(RadRowItem));

        /// <summary>
        /// The item shown.
        /// </summary>
        public object Item { get; internal set; }

        /// <summary>
        /// Whether the row is selected.
        /// </summary>
        public bool IsSelected
        {
            get => (bool)this.GetValue(IsSelectedProperty);
            set => this.SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// Whether the row is current.
        /// </summary>
        public bool IsCurrent
        {
            get => (bool)this.GetValue(IsCurrentProperty);
            set => this.SetValue(IsCurrentProperty, value);
        }
    }
}
