/*
 * Declares a callback that receives a counter type, a category and a long timing value.
 */
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Performance
{
    public interface IPerformanceServiceListener
    {
        void Update(PerformanceCounterType type, object category, long timing);
    }
}
