/*
 * Streams prices per market, one "ID.<marketId>" item each, in MERGE mode with snapshots, and
 * publishes them as PriceChangedEvent. Markets are tracked in a dictionary keyed by market id, and
 * every method locks it while reading or changing it; client calls other than single-market
 * unsubscribe happen outside the lock. Markets are recorded before they are subscribed, so a
 * failed subscribe leaves an entry with a null table key. Subscribe() resubscribes all recorded
 * markets in one table. Unsubscribe() only clears the map, while the per-market overloads also
 * call the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Lightstreamer.DotNet.Client;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class PriceStreamerAdapter : DataAdapter, IPriceStreamerAdapter
    {
        /// <summary>
        /// Each value holds the client's table key once subscribed; Key stays null until a
        /// subscribe succeeds.
        /// </summary>
        private readonly Dictionary<int, Subscription> _subscriberMarkets = new Dictionary<int, Subscription>();

        protected override string Mode => "MERGE";

        protected override bool IsSnapshotRequired => true;

        public override IEnumerable<SubscribedTableKey> SubscribedKeys
        {
            get
            {
                lock (_subscriberMarkets)
                {
                    // Copied to an array under the lock, so callers enumerate a snapshot.
                    return _subscriberMarkets.Values.Select(subs => subs.Key).ToArray();
                }
            }
        }

        public PriceStreamerAdapter(IEventAggregator aggregator) : base("STREAMINGALL", "PRICES", new EventListener<PriceDTO>(aggregator.GetEvent<PriceChangedEvent>(), new PriceMapper()))
        {
        }

        public override void Subscribe()
        {
            Subscription[] subscribers;
            lock (_subscriberMarkets)
            {
                // With no markets recorded, IsSubscribed is left unchanged.
                if (_subscriberMarkets.Count == 0) return;

                subscribers = _subscriberMarkets.Values.ToArray();
            }
            // IsSubscribed becomes true only if the batch subscribe did not throw.
            IsSubscribed = Subscribe(subscribers);
        }

        public override void Unsubscribe()
        {
            lock (_subscriberMarkets)
            {
                _subscriberMarkets.Clear();
                IsSubscribed = false;
            }
        }

        public void Subscribe(IEnumerable<int> marketIds)
        {
            Subscription[] subscriptions;
            lock (_subscriberMarkets)
            {
                // Except drops ids already tracked as well as repeats: tracked {1, 2} with input
                // [2, 3, 3] adds only 3.
                subscriptions = marketIds
                    .Except(_subscriberMarkets.Keys)
                    .Select(marketId => new Subscription(marketId))
                    .ToArray();
                if (subscriptions.IsEmpty()) return;
                subscriptions.Foreach(e => _subscriberMarkets.Add(e.MarketId, e));
            }
            // The result is discarded; on failure, the new entries keep null keys and the error is
            // logged.
            Subscribe(subscriptions);
        }

        public void Subscribe(int marketId)
        {
            Subscription subscription;
            lock(_subscriberMarkets)
            {
                if (_subscriberMarkets.ContainsKey(marketId)) return;
                subscription = new Subscription(marketId);
                _subscriberMarkets.Add(marketId, subscription);
            }

            try
            { 
                // This path goes through Subscribe(table), which raises SubscriptionAddedEvent;
                // the batch path does not.
                var table = CreateTableExtended(new[] {ToSubscriptionKey(marketId)});
                subscription.Key = Subscribe(table);
                Logger.Info("Subscribe market {0}", marketId);
            }
            catch (Exception exception)
            {
                Logger.Warning("Error subscribe market {0} \n{1}", marketId, exception);
            }
        }

        public void Unsubscribe(int marketId)
        {
            lock (_subscriberMarkets)
            {
                Subscription subscription;
                if (!_subscriberMarkets.TryGetValue(marketId, out subscription)) return;

                // A null key means no table was ever confirmed, so only the entry is dropped.
                if (subscription.Key != null)
                {
                    Logger.Info("Unsubscribe {0}", subscription);
                    Unsubscribe(subscription.Key);
                }
                else
                    Logger.Info("Unsubscribe {0}", marketId); 

                _subscriberMarkets.Remove(marketId);
            }
        }

        public void Unsubscribe(IEnumerable<int> marketIds)
        {
            SubscribedTableKey[] subscribedKeys;
            lock (_subscriberMarkets)
            {
                var subscriptions = _subscriberMarkets
                    .Where(e => marketIds.Contains(e.Key))
                    .ToArray();
                if (subscriptions.IsEmpty()) return;
                // Keys of markets whose subscribe failed are null and are passed to the client as
                // they are.
                subscribedKeys = subscriptions
                        .Select(e => e.Value.Key).ToArray();
                Logger.Info("Unsubscribe markets {0}", subscriptions);
                _subscriberMarkets.RemoveRange(subscriptions);
            }
            Unsubscribe(subscribedKeys);
        }

        private static string ToSubscriptionKey(int marketId)
        {
            return string.Format("ID.{0}", marketId);
        }

        private bool Subscribe(Subscription[] subscriptions)
        {
            try
            {
                var items = subscriptions.Select(e => ToSubscriptionKey(e.MarketId)).ToArray();
                var table = CreateTableExtended(items);
                var subscriptionResponse = SubscribeItems(table);
                // Keys are paired with markets by position, one response key per item in request
                // order.
                for (var i = 0; i < subscriptions.Length; i++)
                    subscriptions[i].Key = subscriptionResponse[i];
                Logger.Info("Subscribe markets {0}", table.Group);
                return true;
            }
            catch (Exception exception)
            {
                Logger.Warning("Error subscribe on markets {0} \n{1}", subscriptions.Select(e => e.MarketId.ToString()).Join(", "), exception);
                return false;
            }
        }

        /// <summary>
        /// Pairs a market id with its table key and caches the key's integer form for log text.
        /// </summary>
        private class Subscription
        {
            private int _tableKey;
            private SubscribedTableKey _key;

            public SubscribedTableKey Key
            {
                get { return _key; }
                set
                {
                    _key = value;
                    // The integer form is 0 when there is no key.
                    _tableKey = _key == null ? 0 : SubscribedTableKeyHelper.GetKey(_key);
                }
            }

            public int MarketId { get; }

            public Subscription(int marketId)
            {
                MarketId = marketId;
            }

            public override string ToString()
            {
                return string.Format("market {0} tableKey {1}", MarketId, _tableKey);
            }
        }
    }
}
