/*
 * Declares a timing service keyed by counter type, category and an optional id. Start, Stop and
 * Abort share that key triple, and the id defaults to null. Stop returns a nullable long, and
 * AddHit records a value directly. Listeners can be added and removed, one filter set, and the
 * current categories read back as an array.
 */
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Performance.Filters;

namespace SolnoTix.Services.Performance
{
    public interface IPerformanceService
    {
        void AddHit(PerformanceCounterType counterType, object categoryKey, object id, long hit);
        void Start(PerformanceCounterType counterType, object categoryKey, object id = null);
        long? Stop(PerformanceCounterType counterType, object category, object id = null);
        void Abort(PerformanceCounterType counterType, object category, object id = null);
        void AddListener(IPerformanceServiceListener listener);
        void RemoveListener(IPerformanceServiceListener listener);
        void SetFilter(IPerformanceCounterFilter filter);
        IPerformanceCategory[] GetCategories();
    }
}
