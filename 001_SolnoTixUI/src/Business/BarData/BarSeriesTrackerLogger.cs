/*
 * Logger for the bar series tracker that passes the name BarSeriesTracker to LoggerBase.
 */
using GALVENO.Services.Logging;

namespace SolnoTix.UI.Business.BarData
{
    public class BarSeriesTrackerLogger : LoggerBase, IBarSeriesTrackerLogger
    {
        public BarSeriesTrackerLogger()
            : base("BarSeriesTracker")
        {

        }
    }
}
