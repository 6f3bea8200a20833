// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the categorical axis.
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Controls;

    /// <summary>
    /// An axis of categories.
    /// </summary>
    public class CategoricalAxis : Control
    {
        /// <summary>
        /// Every how many categories a tick is drawn.
        /// </summary>
        public int MajorTickInterval { get; set; } = 1;
    }
}
