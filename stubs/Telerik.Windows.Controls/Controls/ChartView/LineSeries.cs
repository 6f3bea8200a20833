// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the line series.
namespace Telerik.Windows.Controls.ChartView
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A line through the items' values, one point per category.
    /// </summary>
    public class LineSeries : Control
    {
        /// <summary>
        /// The items drawn.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(LineSeries));

        /// <summary>
        /// The items drawn.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The item's property that gives its category.
        /// </summary>
        public string CategoryBinding { get; set; }

        /// <summary>
        /// The item's property that gives its value.
        /// </summary>
        public string ValueBinding { get; set; }
    }
}
