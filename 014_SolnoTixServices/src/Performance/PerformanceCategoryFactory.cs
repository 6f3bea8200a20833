/*
 * Creates performance categories, choosing the kind by whether an id is supplied.
 */
using IxneDor.Interfaces;
using SolnoTix.Services.Performance.Counters;
using System;

namespace SolnoTix.Services.Performance
{
    /// <summary>
    /// Represents a factory implementation for performance statistics category.
    /// </summary>
    public class PerformanceCategoryFactory : IPerformanceCategoryFactory
    {
        private readonly Func<IStopwatch> _factoryStopwatch;

        public PerformanceCategoryFactory(Func<IStopwatch> factoryStopwatch)
        {
            _factoryStopwatch = factoryStopwatch;
        }

        public IPerformanceCategory Create(PerformanceCounterType counterType, object categoryKey, object id)
        {
            // A null id gives a single PerformanceCategory with its own stopwatch from the
            // supplied function. Any other id gives a MultiplePerformanceCategory, which uses this
            // factory to make its per-id children. Those children are created with a null id, so
            // each one is single.
            return id == null ?
                (IPerformanceCategory)new PerformanceCategory(_factoryStopwatch(), counterType, categoryKey) :
                new MultiplePerformanceCategory(this, counterType, categoryKey);
        }
    }
}
