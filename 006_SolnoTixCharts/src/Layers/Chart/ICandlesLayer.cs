using System.Windows;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Bars;

namespace SolnoTix.Charts.Layers.Chart
{
    /// <summary>
    /// Hit-testing for bars: maps a point on the chart to the bar drawn there.
    /// </summary>
    public interface ICandlesLayer : ILayer
    {
        /// <summary>
        /// Returns <see cref="BarShape"/>
        /// </summary>
        /// <param name="point">Some point</param>
        BarShape GetBarShape(Point point);
    }
}
