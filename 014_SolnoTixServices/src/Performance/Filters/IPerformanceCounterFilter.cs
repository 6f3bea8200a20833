/*
 * Declares a yes-or-no check on whether a counter type and category are enabled.
 */
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance.Filters
{
    public interface IPerformanceCounterFilter
    {
        bool IsEnabled(PerformanceCounterType counter, object category);
    }
}
