using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The service for calculating Y-axis limits of the sub-chart (indicator pane) and the Y-limits of the visible area.
    /// </summary>
    public interface IValueRangeService
    {
        /// <summary>
        /// Calculates Y-axis limits of the sub-chart (indicator pane) and the Y-limits of the visible area.
        /// </summary>
        /// <param name="startIndex">The start index of the visible area.</param>
        /// <param name="itemCount">The number of the visible elements.</param>
        /// <returns><see cref="MinMax">Y-axis limits of the sub-chart</see>.</returns>
        MinMax GetMinMaxValue(int startIndex, int itemCount);
    }
}
