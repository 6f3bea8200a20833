/*
 * Caches instrument view models keyed by market id and creates missing ones through the settable
 * Factory delegate. It subscribes to watchlist collection change events and keeps a snapshot of
 * the distinct market ids found in all non-empty watchlists. IsWeakReference answers false for
 * those ids and true for every other market, which is how the base cache tells watchlist
 * instruments apart. The IInstrumentCache members are explicit implementations that forward
 * straight to the base cache.
 */
using System;
using System.Linq;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Instruments
{
    using IxneDor.Collections;
    using SolnoTix.Services.Markets;

    public class InstrumentCache : CacheBase<int, InstrumentViewModel>, IInstrumentCache
    {
        private readonly IWatchlistService _watchlistService;

        public Func<int, InstrumentViewModel> Factory { get; set; }

        public InstrumentCache(IEventAggregator eventAggregator, IWatchlistService watchlistService)
        {
            _watchlistService = watchlistService;
            eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(OnWatchlistChanged);
        }

        private void OnWatchlistChanged(EventArgs obj)
        {
            // Each event rebuilds the whole array from the service instead of patching it, so two
            // watchlists that both hold market 7 add 7 only once.
            _watchlistMarketIds = _watchlistService.GetWatchlists().Where(e => e.Items.IsNotEmpty()).SelectMany(e => e.Items.Select(o => o.MarketId)).Distinct().ToArray();
        }

        /// <summary>
        /// Starts empty and is not filled in the constructor, so every instrument reports as weak
        /// until the first watchlist event arrives.
        /// </summary>
        private int[] _watchlistMarketIds = new int[0];
        protected override bool IsWeakReference(InstrumentViewModel value)
        {
            return !_watchlistMarketIds.Contains(value.MarketId);
        }

        protected override int GetKey(InstrumentViewModel value)
        {
            return value.MarketId;
        }

        protected override InstrumentViewModel Create(int key)
        {
            // Returns null when no Factory has been assigned.
            return Factory?.Invoke(key);
        }


        InstrumentViewModel IInstrumentCache.Get(int key)
        {
            return base.Get(key);
        }

        InstrumentViewModel IInstrumentCache.GetOrAdd(int key)
        {
            return base.GetOrAdd(key);
        }

        void IInstrumentCache.ForEach(Action<InstrumentViewModel> action)
        {
            base.ForEach(action);
        }

        void IInstrumentCache.ForEach<T>(Action<T> action)
        {
            base.ForEach(action);
        }

        void IInstrumentCache.Clear()
        {
            base.Clear();
        }
        
    }
}
