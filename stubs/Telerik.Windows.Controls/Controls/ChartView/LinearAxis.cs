// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the linear axis.
namespace Telerik.Windows.Controls.ChartView
{
    using System.Windows.Controls;

    /// <summary>
    /// An axis of numbers.
    /// </summary>
    public class LinearAxis : Control
    {
    }
}
