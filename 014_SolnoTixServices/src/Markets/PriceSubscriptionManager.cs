/*
 * Keeps a per-market list of listeners and mirrors it to the queue facade. Each market id maps to
 * a Subscription that holds weak references to its listeners. A subscribe call forwards its market
 * ids to the facade every time, even for a market that is already subscribed. A market is
 * unsubscribed on the facade only when removing a listener leaves it with no live listeners. Every
 * public method runs under _syncRoot, so the dictionary, the Subscription objects and the facade
 * calls change under one lock. Clear drops only the local map and makes no facade call.
 */
namespace SolnoTix.Services.Markets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Collections;
    using SolnoTix.Services.Markets.PriceSubscription;

    public class PriceSubscriptionManager
    {
        /// <summary>
        /// Guards _subscriptions and every Subscription inside it, because Subscription has no
        /// locking of its own.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// An entry is removed only by an unsubscribe that leaves it empty, or by Clear. Entries
        /// whose listeners were all garbage collected stay until one of those happens.
        /// </summary>
        private readonly Dictionary<int, Subscription> _subscriptions = new Dictionary<int, Subscription>();

        private readonly IQueueFacade _queueFacade;

        public PriceSubscriptionManager(IQueueFacade queueFacade)
        {
            _queueFacade = queueFacade;
        }

        public void Clear()
        {
            lock (_syncRoot)
            {
                _subscriptions.Clear();
            }
        }

        public void Subscribe(int marketId, object listener)
        {
            lock (_syncRoot)
            {
                SubscribeImpl(marketId, listener);
                // Called even when the market already had listeners, so the facade can see
                // repeated requests for the same market.
                _queueFacade.SubscribeMarket(marketId);
            }
        }

        /// <summary>
        /// Reconciles the listener so it ends up on exactly the given markets. Example: the
        /// listener holds {1,2,3} and markets is {2,4}. Markets 1 and 3 lose the listener, and each
        /// is unsubscribed on the facade if it is now empty. Market 4 gains the listener and 2 is
        /// kept. SubscribeMarkets then receives {2,4}.
        /// </summary>
        public void CheckSubscription(IEnumerable<int> markets, object listener)
        {
            lock (_syncRoot)
            {
                // The markets are materialised once because they are read again for each Contains
                // check and for SubscribeImpl.
                var marketsArr = markets.ToArray();

                // The keys are copied to an array because UnsubscribeImpl may remove dictionary
                // entries, and changing a Dictionary while enumerating it throws.
                var subscribedToListener = _subscriptions.Where(e => e.Value.HasListener(listener)).Select(e => e.Key).ToArray();
                foreach (var marketId in subscribedToListener.Where(e => !marketsArr.Contains(e)))
                {
                    UnsubscribeImpl(marketId, listener);
                }

                SubscribeImpl(marketsArr, listener);
                // The facade receives the array exactly as given, including duplicates and markets
                // that were already subscribed.
                _queueFacade.SubscribeMarkets(marketsArr);
            }
        }

        public void Subscribe(IEnumerable<int> markets, object listener)
        {
            lock (_syncRoot)
            {
                var marketsArr = markets.ToArray();
                SubscribeImpl(marketsArr, listener);
                _queueFacade.SubscribeMarkets(marketsArr);
            }
        }

        /// <summary>
        /// Returns a snapshot built under the lock. Listeners holds the runtime types of the live
        /// listeners, not the instances.
        /// </summary>
        public SubscriptionInfo[] GetSubscriptions()
        {
            SubscriptionInfo[] infos;

            lock (_syncRoot)
            {
                infos = _subscriptions.Select(
                    e =>
                    new SubscriptionInfo
                        {
                            MarketId = e.Key,
                            Listeners = e.Value.GetListeners()
                        }).ToArray();
            }

            return infos;
        }

        /// <summary>
        /// An unknown market, or a listener that is not registered on it, leaves everything
        /// unchanged.
        /// </summary>
        public void Unsubscribe(int marketId, object listener)
        {
            lock (_syncRoot)
            {
                UnsubscribeImpl(marketId, listener);
            }
        }

        public void Unsubscribe(IEnumerable<int> markets, object listener)
        {
            lock (_syncRoot)
            {
                UnsubscribeImpl(markets.ToArray(), listener);
            }
        }

        private void UnsubscribeImpl(int marketId, object listener)
        {
            var subscription = FindSubscription(marketId);
            if (subscription == null)
            {
                return;
            }

            // Removing the listener can leave the subscription empty. HasListeners also prunes
            // dead references, so markets whose listeners were all collected are released here
            // too.
            subscription.RemoveListener(listener);
            if (!subscription.HasListeners)
            {
                _subscriptions.Remove(marketId);
                _queueFacade.UnsubscribeMarket(marketId);
            }
        }

        /// <summary>
        /// The batch form collects every market it empties and sends them in a single
        /// UnsubscribeMarkets call. No facade call is made when nothing was emptied.
        /// </summary>
        private void UnsubscribeImpl(int[] marketIds, object listener)
        {
            var unsubscribedMarkets = new List<int>();
            foreach (var marketId in marketIds)
            {
                var subscription = FindSubscription(marketId);
                if (subscription != null)
                {
                    subscription.RemoveListener(listener);
                    if (!subscription.HasListeners)
                    {
                        _subscriptions.Remove(marketId);
                        unsubscribedMarkets.Add(marketId);
                    }
                }
            }

            if (unsubscribedMarkets.IsNotEmpty())
            {
                _queueFacade.UnsubscribeMarkets(unsubscribedMarkets.ToArray());
            }
        }

        private void SubscribeImpl(IEnumerable<int> markets, object listener)
        {
            // Distinct makes each market id get processed once, even if the input lists it more
            // than once.
            foreach (var marketId in markets.Distinct())
            {
                SubscribeImpl(marketId, listener);
            }
        }

        private void SubscribeImpl(int marketId, object listener)
        {
            var subscription = GetSubscription(marketId);
            subscription.AddListener(listener);
        }

        private Subscription GetSubscription(int marketId)
        {
            var subscription = FindSubscription(marketId);

            // A subscription is created on demand, so subscribing to a new market adds its entry.
            return subscription ?? CreateSubscription(marketId);
        }

        private Subscription CreateSubscription(int marketId)
        {
            var subscription = new Subscription();
            // Dictionary.Add throws on a duplicate key. This is reached only after
            // FindSubscription returned null.
            _subscriptions.Add(marketId, subscription);
            return subscription;
        }

        private Subscription FindSubscription(int marketId)
        {
            Subscription subscription;
            _subscriptions.TryGetValue(marketId, out subscription);
            return subscription;
        }
    }

    /// <summary>
    /// Holds listeners through weak references, so a listener can be garbage collected without ever
    /// unsubscribing. This class is not synchronised and relies on the manager's lock.
    /// </summary>
    internal class Subscription
    {
        private readonly List<WeakReference> _listeners = new List<WeakReference>();

        public bool HasListeners
        {
            get
            {
                return GetListenerCount() > 0;
            }
        }

        public bool HasListener(object listener)
        {
            // Matches by reference equality, and dead references never match.
            return _listeners.Any(p => p.Target == listener && p.IsAlive);
        }

        public void AddListener(object listener)
        {
            // Repeated adds of the same live listener store it only once.
            if (!HasListener(listener))
            {
                _listeners.Add(new WeakReference(listener));
            }
        }

        public Type[] GetListeners()
        {
            // Two live listeners of the same class produce the same Type twice in the result.
            return _listeners.Where(e => e.IsAlive).Select(e => e.Target.GetType()).ToArray();
        }

        public void RemoveListener(object listener)
        {
            // Matches by reference, and only the first match is removed. AddListener keeps at most
            // one entry per live listener.
            var weakReference = _listeners.FirstOrDefault(p => p.Target == listener);
            if (weakReference != null)
            {
                _listeners.Remove(weakReference);
            }
        }

        private int GetListenerCount()
        {
            // Reading HasListeners prunes collected references from the list as a side effect.
            var deadReferences = _listeners.Where(p => !p.IsAlive).ToArray();
            _listeners.RemoveRange(deadReferences);
            return _listeners.Count;
        }
    }
}
