using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Layers.Drawing.Bars;
using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IBarBuilder
    {
        /// <summary>
        /// Creates the shapes.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        IEnumerable<BarShape> CreateShapes(ChartType type, IBarService barService);

        /// <summary>
        /// Builds shapes for only part of the bars, starting at startIndex and taking itemCount
        /// items, so a redraw need not rebuild every bar.
        /// </summary>
        IEnumerable<BarShape> CreateShapes(ChartType type, IBarService barService, int startIndex, int itemCount);
    }
}
