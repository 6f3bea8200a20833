/*
 * Implements IPerformanceService with no effect. Every call is ignored, and Stop returns null to
 * signal that no elapsed time exists. GetCategories returns an empty array rather than null.
 * Listeners and filters passed in are dropped.
 */
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Performance.Filters;

namespace SolnoTix.Services.Performance
{
    public class NullablePerformanceService : IPerformanceService
    {
        public void AddHit(PerformanceCounterType counterType, object categoryKey, object id, long hit)
        {
        }

        public void Start(PerformanceCounterType counterType, object categoryKey, object id = null)
        {
        }

        public long? Stop(PerformanceCounterType counterType, object category, object id = null)
        {
            return null;
        }

        public void Abort(PerformanceCounterType counterType, object category, object id = null)
        {
        }

        public void AddListener(IPerformanceServiceListener listener)
        {
        }

        public void RemoveListener(IPerformanceServiceListener listener)
        {
        }

        public void SetFilter(IPerformanceCounterFilter filter)
        {
        }

        public IPerformanceCategory[] GetCategories()
        {
            // Returns a new empty array, so callers can iterate the result without a null check.
            return new IPerformanceCategory[0];
        }
    }
}
