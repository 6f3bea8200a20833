using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Sizes are WPF device-independent units, as given by System.Windows.Size.
    /// </summary>
    public interface IViewSizeProvider
    {
        /// <summary>
        /// Determines a size of the date ruler.
        /// </summary>
        /// <returns>The size of the date ruler.</returns>
        Size GetDateRulerSize();

        /// <summary>
        /// Determines a chart size of the specified indicator frame.
        /// </summary>
        /// <param name="frame">The specified indicator frame.</param>
        /// <returns>The chart size of the specified indicator frame.</returns>
        Size GetChildChartSize(IFrame frame);

        /// <summary>
        /// Determines a size of the specified indicator frame ruler.
        /// </summary>
        /// <param name="frame">The specified indicator frame.</param>
        /// <returns>The size of the specified indicator frame ruler.</returns>
        Size GetValueRulerSize(IFrame frame);
    }
}
