/*
 * Serves market prices from the price storage and, when none is stored yet, lets callers wait for
 * the first one. A callback for a market with no price subscribes that market and joins a
 * per-market waiters queue. When a PriceChangedEvent arrives for that market, every waiting
 * callback is queued to the thread pool with the new price. The waiters queue is then dropped and
 * the market unsubscribed. Callers get the price on their own thread when it is already stored,
 * and otherwise later on a pool thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using IxneDor.Logging;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using JetBrains.Annotations;
using Prism.Events;

namespace SolnoTix.Services.Quotes
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class PriceProvider : IPriceProvider
    {
        /// <summary>
        /// Remembers the price it is given, so a callback added after Invoke still runs with that
        /// price instead of waiting.
        /// </summary>
        private class WaitersQueue
        {
            [NotNull]
            private readonly List<Action<PriceDTO>> _invokes = new List<Action<PriceDTO>>();

            [CanBeNull]
            private PriceDTO _price;

            public void Add(Action<PriceDTO> onPrice)
            {
                PriceDTO price;
                // The check and the add share the lock with Invoke, so a callback is either in the
                // list when Invoke runs or sees the stored price.
                lock (_invokes)
                {
                    price = _price;
                    if (price == null)
                    {
                        _invokes.Add(onPrice);
                        return;
                    }
                }

                // The price has already arrived for this queue, so run the callback now.
                ThreadPool.QueueUserWorkItem(o => onPrice(price));
            }

            public void Invoke(PriceDTO priceChangeInfo)
            {
                lock (_invokes)
                {
                    _price = priceChangeInfo;
                    foreach (Action<PriceDTO> action in _invokes)
                    {
                        // Each callback gets its own pool work item, so a slow callback neither
                        // holds the lock nor blocks the event handler.
                        ThreadPool.QueueUserWorkItem(o =>
                        {
                            action(priceChangeInfo);
                        });
                    }
                }
            }
        }

        [NotNull]
        private readonly ConcurrentDictionary<int, WaitersQueue> _priceWaiters = new ConcurrentDictionary<int, WaitersQueue>();
        [NotNull]
        private readonly IPriceStorage _priceStorage;
        [NotNull]
        private readonly IPriceSubscriptionService _priceSubscriptionManager;

        public PriceProvider([NotNull] IEventAggregator eventAggregator,
            [NotNull] IPriceSubscriptionService priceSubscriptionManager,
            [NotNull] IPriceStorage priceStorage)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            if (priceSubscriptionManager == null)
            {
                throw new ArgumentNullException(nameof(priceSubscriptionManager));
            }

            if (priceStorage == null)
            {
                throw new ArgumentNullException(nameof(priceStorage));
            }

            _priceSubscriptionManager = priceSubscriptionManager;
            _priceStorage = priceStorage;
            eventAggregator.GetEvent<PriceChangedEvent>().Subscribe(OnPriceChanged);
        }

        [CanBeNull]
        public PriceDTO GetPrice(int marketId)
        {
            return _priceStorage.GetPrice(marketId);
        }

        public void GetPrice(int marketId, Action<PriceDTO> onPrice)
        {
            PriceDTO priceFromStorage = _priceStorage.GetPrice(marketId);
            if (priceFromStorage != null)
            {
                // Runs synchronously on the caller's thread when the price is already stored.
                onPrice(priceFromStorage);
            }
            else
            {
                _priceSubscriptionManager.Subscribe(marketId, this);
                WaitersQueue queue = _priceWaiters.GetOrAdd(marketId, p => new WaitersQueue());
                queue.Add(onPrice);
            }
        }

        [NotNull]
        public MarketStatusSummary GetStatusSummary(int marketId)
        {
            PriceDTO priceFromStorage = _priceStorage.GetPrice(marketId);
            if (priceFromStorage == null)
            {
                // Unknown when no price has been stored for the market yet.
                return MarketStatusSummary.Unknown;
            }

            return priceFromStorage.StatusSummary;
        }

        private void OnPriceChanged(PriceDTO dto)
        {
            WaitersQueue queue;
            if (!_priceWaiters.TryGetValue(dto.MarketId, out queue))
            {
                // no waiters - no interested in get notification 
                return;
            }

            // Invoking before removal means a GetPrice that already holds this queue still gets
            // the price through the stored value.
            queue.Invoke(dto);
            // Remove waiters queue to prevent notify them second time
            _priceWaiters.TryRemove(dto.MarketId, out queue);
            _priceSubscriptionManager.Unsubscribe(dto.MarketId, this);
        }
    }
}
