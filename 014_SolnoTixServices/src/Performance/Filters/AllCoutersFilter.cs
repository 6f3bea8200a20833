/*
 * Performance counter filter that enables every counter and category, ignoring both of its
 * arguments.
 */
namespace SolnoTix.Services.Performance.Filters
{
    using SolnoTix.Services.Performance.Counters;

    public class AllCoutersFilter : IPerformanceCounterFilter
    {
        public bool IsEnabled(PerformanceCounterType counter, object category)
        {
            return true;
        }
    }
}
