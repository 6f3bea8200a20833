/*
 * Caches min/max results by start index and item count, and clears the cache whenever drawing is
 * about to be prepared, so each draw pass computes a given window at most once. Derived classes
 * supply ComputeMinMax.
 */
using System.Collections.Generic;
using IxneDor;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public abstract class ValueRangeServiceBase : IValueRangeService
    {
        private readonly Dictionary<IntPair, MinMax> _cache = new Dictionary<IntPair, MinMax>();

        protected ValueRangeServiceBase(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>().Subscribe(OnPrepareForDrawing);
        }

        public MinMax GetMinMaxValue(int startIndex, int itemCount)
        {
            IntPair key = new IntPair(startIndex, itemCount);
            MinMax minMax;
            if (_cache.TryGetValue(key, out minMax))
            {
                return minMax;
            }
            minMax = ComputeMinMax(startIndex, itemCount);
            _cache[key] = minMax;
            return minMax;
        }

        protected abstract MinMax ComputeMinMax(int startIndex, int itemCount);

        private void OnPrepareForDrawing(long version)
        {
            // The version number is ignored; any prepare request drops all cached ranges.
            _cache.Clear();
        }
    }
}
