/*
 * Declares building a performance category from a counter type, a category key and an id, all
 * three passed in together.
 */
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance
{
    public interface IPerformanceCategoryFactory
    {
        IPerformanceCategory Create(PerformanceCounterType counterType, object categoryKey, object id);
    }
}
