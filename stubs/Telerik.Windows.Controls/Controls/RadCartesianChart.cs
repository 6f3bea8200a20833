// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the cartesian chart.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A chart with horizontal and vertical axes; draws nothing here.
    /// </summary>
    public class RadCartesianChart : Control
    {
    }
}
