namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The service for calculating y-axis transformations and y-areas limitations.
    /// </summary>
    public interface IYTransformationService
    {
        /// <summary>
        /// Gets the relative y-axis position of the element with the specified value.
        /// </summary>
        /// <param name="value">The value of the element.</param>
        /// <returns>The relative y-axis position of the element with the specified value.</returns>
        decimal GetYByValue(decimal value);

        /// <summary>
        /// Gets the y-axis value of the element with the specified position on the chart.
        /// </summary>
        /// <param name="y">The element position on the chart.</param>
        /// <returns>The y-axis value of the element with the specified position.</returns>
        decimal GetValueByY(decimal y);

        /// <summary>
        /// Determines y-axis limits of the visible area.
        /// </summary>
        /// <returns><see cref="MinMax">Y-axis limits of the visible area</see>.</returns>
        MinMax GetMinMaxValue();
    }
}
