/*
 * Keeps one InstrumentViewModel per market id on top of CacheBase and creates missing entries
 * through a settable Factory. Each time the watchlists change, it rebuilds the set of market ids
 * that appear in any watchlist. The base cache asks IsWeakRefrence about each value, and this
 * answers true for any market not in that set. The IInstrumentCache members are explicit and pass
 * straight through to the base methods.
 */
namespace SolnoTix.TerminalModule.Business.Services
{
    using System;
    using System.Linq;
    using IxneDor.Collections;
    using IxneDor.Monads.Collections;
    using SolnoTix.Services.Markets;
    using SolnoTix.TerminalModule.ViewModels;
    using JetBrains.Annotations;
    using Microsoft.Practices.Prism.Events;

    public class InstrumentCache : CacheBase<int, InstrumentViewModel>, IInstrumentCache
    {
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// Starts empty, so until the first watchlist event every instrument is reported as a weak
        /// reference.
        /// </summary>
        private int[] _watchlistMarketIds = new int[0];

        /// <summary>
        /// If this is unset, Create returns null instead of building a view model.
        /// </summary>
        public Func<int, InstrumentViewModel> Factory { get; set; }

        public InstrumentCache(
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] IMarketsService marketsService)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (marketsService == null)
            {
                throw new ArgumentNullException("marketsService");
            }

            _marketsService = marketsService;
            eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(this.OnWatchlistChanged);
        }

        /// <summary>
        /// Gathers market ids from every item of every watchlist. For example, lists holding {5, 7}
        /// and {7, 9} give [5, 7, 9], since Distinct drops the repeated 7.
        /// </summary>
        private void OnWatchlistChanged(EventArgs obj)
        {
            _watchlistMarketIds = _marketsService
                .GetWatchLists()
                .SelectMany(e => e.Items.Select(o => o.MarketId))
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Returns false only for markets that are on a watchlist. Contains does a linear scan of
        /// the array.
        /// </summary>
        protected override bool IsWeakRefrence(InstrumentViewModel value)
        {
            return !_watchlistMarketIds.Contains(value.MarketId);
        }

        protected override int GetKey(InstrumentViewModel value)
        {
            // Entries are keyed by market id, which matches the key given to Create.
            return value.MarketId;
        }

        protected override InstrumentViewModel Create(int key)
        {
            return Factory == null ? null : Factory(key);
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
