using IxneDor.Logging;

namespace SolnoTix.UI.Business.BarData
{
    /// <summary>
    /// The logger of the bar series trackers, which writes under a category of its own.
    /// </summary>
    public interface IBarSeriesTrackerLogger : ILogger
    {
    }
}
