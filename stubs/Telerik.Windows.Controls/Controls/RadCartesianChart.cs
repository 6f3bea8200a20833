// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the cartesian chart.
namespace Telerik.Windows.Controls
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// A chart with horizontal and vertical axes; draws nothing here.
    /// </summary>
    [ContentProperty(nameof(Series))]
    public class RadCartesianChart : Control
    {
        /// <summary>
        /// The horizontal axis.
        /// </summary>
        public Control HorizontalAxis { get; set; }

        /// <summary>
        /// The vertical axis.
        /// </summary>
        public Control VerticalAxis { get; set; }

        /// <summary>
        /// The series drawn against the axes.
        /// </summary>
        public Collection<Control> Series { get; } = new Collection<Control>();
    }
}
