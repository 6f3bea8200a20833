/*
 * Disables every counter. PerformanceService starts with this filter, so nothing is timed until
 * another filter is set.
 */
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance.Filters
{
    public class NullFilter : IPerformanceCounterFilter
    {
        public bool IsEnabled(PerformanceCounterType counter, object category)
        {
            return false;
        }
    }
}
