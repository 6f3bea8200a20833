/*
 * Reference-counts price streaming subscriptions per market across many listeners and forwards the
 * changes to the streaming queue facade. Each market id maps to a MarketSubscription. Subscribing
 * creates the entry if needed and asks the facade to subscribe. Unsubscribing removes the listener
 * and releases the market upstream only once no live listener remains. All dictionary access
 * happens under one lock. After Start, each local time tick aligns the upstream state with the
 * listeners' IsActive flags and, after a minute without changes, drops idle entries; a logout in
 * progress clears everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.DateTimeManagement;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services.Core;
using GALVENO.Services.Time;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace SolnoTix.Services.Markets.PriceSubscription
{
	public class PriceSubscriptionService: RunnableServiceBase, IPriceSubscriptionService
	{
		/// <summary>
		/// One minute in ticks: the quiet period that must pass before idle markets are purged.
		/// </summary>
		private static readonly long OneMinute = TimeConverter.ConvertMinuteToTicks(1);

		private readonly ILightStreamerQueueFacade _queueFacade;
		private readonly IEventAggregator _eventAggregator;
		private DateTime _lastChangeDate;
		private readonly object _syncRoot = new object();
		private readonly Dictionary<Int32, MarketSubscription> _subscriptions = new Dictionary<Int32, MarketSubscription>();
		/// <summary>
		/// Scratch lists reused by each time tick and cleared at its start.
		/// </summary>
		private readonly List<Int32> _toSubscribe = new List<Int32>();
		private readonly List<Int32> _toUnSubscribe = new List<Int32>();

		public PriceSubscriptionService(ILightStreamerQueueFacade queueFacade, IEventAggregator eventAggregator, ILogger logger)
			: base(logger)
		{
			_queueFacade = queueFacade;
			_eventAggregator = eventAggregator;
		}

		public override void Start()
		{
			base.Start();
			_eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChangedEvent);
			_eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
		}

		public override void Stop()
		{
			base.Stop();
			_eventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChangedEvent);
			_eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChangedEvent);
		}

		public void Clear()
		{
			lock (_syncRoot)
			{
				// Only markets flagged as subscribed are released upstream before the map is
				// emptied.
				int[] array = _subscriptions.Where(e => e.Value.IsSubscribed).Select(e => e.Key).ToArray();
				_queueFacade.UnsubscribeMarkets(array);
				_subscriptions.Clear();
			}
		}

		public Subscription Subscribe(int marketId, object listener)
		{
			Subscription result;
			lock (_syncRoot)
			{
				result = SubscribeImpl(marketId, listener);
				// The facade is asked to subscribe on every call, even when the market was already
				// subscribed.
				_queueFacade.SubscribeMarket(marketId);
			}
			return result;
		}

		public void UpdateSubscriptions(IEnumerable<int> markets, object listener)
		{
			lock (_syncRoot)
			{
				var toSubscribe = markets.ToArray();

				// Markets this listener is attached to but that are absent from the new list are
				// released first, then every listed market is attached. For example, a listener on
				// {1,2} given {2,3} releases 1 and subscribes 2 and 3.
				var toUnsubscribe = _subscriptions
					.Where(e => e.Value.HasListener(listener))
					.Select(e => e.Key)
					.Where(e => !toSubscribe.Contains(e)).ToArray();

				UnsubscribeImpl(toUnsubscribe, listener);
				SubscribeImpl(toSubscribe, listener);
				_queueFacade.SubscribeMarkets(toSubscribe);
			}
		}

		public void Subscribe(IEnumerable<int> markets, object listener)
		{
			lock (_syncRoot)
			{
				var marketIds = markets.ToArray();
				SubscribeImpl(marketIds, listener);
				_queueFacade.SubscribeMarkets(marketIds);
			}
		}

		public SubscriptionInfo[] GetSubscriptions()
		{
			lock (_syncRoot)
			{
				return _subscriptions.Select(e => new SubscriptionInfo(e)).ToArray();
			}
		}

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
				UnsubscribeImpl(markets, listener);
			}
		}

		public void Unsubscribe(Tuple<int, object>[] subscriptions)
		{
			if (subscriptions == null)
			{
				return;
			}
			lock (_syncRoot)
			{
				// Each tuple pairs a market id with its listener, and each released market goes to
				// the facade as a separate call.
				subscriptions.Foreach(subscription => UnsubscribeImpl(subscription.Item1, subscription.Item2));
			}
		}

		private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
		{
			if (args.NewStatus == SessionStatus.LogoutInProgress)
			{
				Clear();
			}
		}

		private void OnLocalTimeChangedEvent(DateTime localTime)
		{
			lock (_syncRoot)
			{
				_toUnSubscribe.Clear();
				_toSubscribe.Clear();
				foreach (var pair in _subscriptions)
				{
					var subscription = pair.Value;
					if (subscription.IsSubscribed)
					{
						// A subscribed market whose listeners are all inactive is released
						// upstream. All is also true when no listeners remain.
						if (subscription.All(e => !e.IsActive))
						{
							_toUnSubscribe.Add(pair.Key);
							subscription.IsSubscribed = false;
						}
						continue;
					}
					// An unsubscribed market with at least one active listener is subscribed
					// again.
					if (subscription.Any(e => e.IsActive))
					{
						_toSubscribe.Add(pair.Key);
						subscription.IsSubscribed = true;
					}
				}
				if (_toUnSubscribe.Count > 0)
				{
					_queueFacade.UnsubscribeMarkets(_toUnSubscribe.ToArray());
				}
				if (_toSubscribe.Count > 0)
				{
					_queueFacade.SubscribeMarkets(_toSubscribe.ToArray());
				}
				// Any change resets the quiet-period clock, so idle entries are purged only after
				// a full minute without changes.
				if (_toUnSubscribe.Count > 0 || _toSubscribe.Count > 0)
				{
					_lastChangeDate = localTime;
					return;
				}
				if (localTime.Ticks - _lastChangeDate.Ticks > OneMinute)
				{
					// Checking IsNotEmpty prunes dead listeners; entries that are not subscribed
					// and have no live listener are then removed. Before any change,
					// _lastChangeDate holds DateTime's default, so the first quiet tick purges at
					// once. For example, a last change at 10:00:00 and a tick at 10:01:05 run the
					// purge.
					var unusedMarketIds = _subscriptions.Where(e => !e.Value.IsSubscribed && !e.Value.IsNotEmpty).Select(e => e.Key).ToArray();
					if (unusedMarketIds.Length > 0)
					{
						_subscriptions.RemoveRange(unusedMarketIds);
					}
					_lastChangeDate = localTime;
				}
			}
		}

		private void UnsubscribeImpl(int marketId, object listener)
		{
			if (UnsubscribeCommon(marketId, listener))
			{
				_queueFacade.UnsubscribeMarket(marketId);
			}
		}

		private void UnsubscribeImpl(IEnumerable<int> marketIds, object listener)
		{
			// ToArray enumerates once, so UnsubscribeCommon runs once per id. A repeated id finds
			// no entry the second time and is not released twice.
			var releasedMarketIds = marketIds.Where(marketId => UnsubscribeCommon(marketId, listener)).ToArray();
			if (releasedMarketIds.Length > 0)
			{
				_queueFacade.UnsubscribeMarkets(releasedMarketIds);
			}
		}

		/// <summary>
		/// Returns true only when removing the listener left the market with no live listener; the
		/// entry is then dropped and the caller releases it upstream. A missing market, or one with
		/// remaining listeners, returns false.
		/// </summary>
		private bool UnsubscribeCommon(int marketId, object listener)
		{
			MarketSubscription marketSubscription = FindSubscription(marketId);
			if (marketSubscription == null)
			{
				return false;
			}
			marketSubscription.RemoveListener(listener);
			if (marketSubscription.IsNotEmpty)
			{
				return false;
			}
			marketSubscription.IsSubscribed = false;
			_subscriptions.Remove(marketId);
			return true;
		}

		private void SubscribeImpl(IEnumerable<int> markets, object listener)
		{
			// Each distinct market id is attached once.
			foreach (int current in markets.Distinct())
			{
				SubscribeImpl(current, listener);
			}
		}

		private Subscription SubscribeImpl(int marketId, object listener)
		{
			MarketSubscription marketSubscription = FindSubscription(marketId) ?? CreateSubscription(marketId);
			// The flag is set on every subscribe, even if a time tick had cleared it because all
			// listeners were inactive.
			marketSubscription.IsSubscribed = true;
			return marketSubscription.AddListener(listener);
		}

		private MarketSubscription CreateSubscription(int marketId)
		{
			var subscription = new MarketSubscription();
			_subscriptions.Add(marketId, subscription);
			return subscription;
		}

		private MarketSubscription FindSubscription(int marketId)
		{
			MarketSubscription result;
			_subscriptions.TryGetValue(marketId, out result);
			return result;
		}
	}
}
