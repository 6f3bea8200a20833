/*
 * Enables every counter type and category, so PerformanceService tracks all of them.
 */
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance.Filters
{
    public class AllCountersFilter : IPerformanceCounterFilter
    {
        public bool IsEnabled(PerformanceCounterType counter, object category)
        {
            return true;
        }
    }
}
