/*
 * Shares live price series among chart view models. Each distinct market, period, price type and
 * bar type gets one Subscription, which owns a tracker: a tick tracker for the Tick period and a
 * timer-driven bar tracker otherwise. Models join through GetSeries and are held weakly. Price
 * snapshots are routed to subscriptions by market id, and a periodic pass drops subscriptions with
 * no live listener, releasing a market's price feed once no subscription for it remains. Logout
 * disposes every subscription, and _syncRoot guards the list against the timer, event handlers and
 * callers at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.DateTimeManagement;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Execution;
using GALVENO.Services.Time;
using GALVENO.UI.Interfaces;
using Prism.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;

namespace SolnoTix.UI.Business.BarData
{
	public class DataSeriesService : TimerRunnableBase, IDataSeriesService
	{
		private readonly ITradingApiService _tradingApiService;
		private readonly IPriceSubscriptionService _priceSubscriptionManager;
		private readonly IEventAggregator _eventAggregator;
		private readonly ICommonPropertyRegistry _propertyRegistry;
		private readonly ITimeService _timeService;
		private readonly ILogger _barSeriesLogger;
		/// <summary>
		/// Interval passed to the base timer, at which OnTimerElapsed runs the cleanup pass.
		/// </summary>
		private const int UsageCheckInterval = 1000;
		private readonly object _syncRoot = new object();
		/// <summary>
		/// Bar limit given to trackers created from now on; trackers that already exist keep the
		/// value they were built with.
		/// </summary>
		private int _maxItemCount;
		/// <summary>
		/// Holds at most one entry per key combination, because GetSeries reuses a match before it
		/// creates a new one.
		/// </summary>
		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		public DataSeriesService(ITradingApiService tradingApiService, IEventAggregator eventAggregator, ICommonPropertyRegistry propertyRegistry, ILogger logger,
			IPriceSubscriptionService priceSubscriptionManager, IBarSeriesTrackerLogger barSeriesLogger, ITimeService timeService) : base(logger, UsageCheckInterval)
		{
			_tradingApiService = tradingApiService;
			_eventAggregator = eventAggregator;
			_propertyRegistry = propertyRegistry;
			_priceSubscriptionManager = priceSubscriptionManager;
			_barSeriesLogger = barSeriesLogger;
			_timeService = timeService;

			// These handlers run on the UI thread, yet the price and logout handlers still lock,
			// because the timer and other callers touch the same list.
			_eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
			_eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesChanged, ThreadOption.UIThread);
			_eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);

			UpdateMaxItemCount();
		}

		public override void Stop()
		{
			base.Stop();

			_eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
			_eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Unsubscribe(OnPricesChanged);
			_eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
		}

		protected override void OnTimerElapsed()
		{
			lock (_syncRoot) {
				ClearEmpty();
			}
		}

		private void ClearEmpty()
		{
			// ToArray takes a snapshot so that RemoveSubscription can change the list during the
			// loop. Reading HasListeners also prunes collected listeners.
			Array.ForEach(_subscriptions.Where(p => !p.HasListeners).ToArray(), p =>
			{
				RemoveSubscription(p);
				// The feed is held once per market, so it stays while another period still uses it.
				if (!_subscriptions.Any(s => s.MarketId == p.MarketId))
				{
					_priceSubscriptionManager.Unsubscribe(p.MarketId, this);
				}
			});
		}

		public IDataBar[] GetSeries(IInstrumentChartViewModel model)
		{
			lock (_syncRoot)
			{
				// A model watches only one combination, so it is first detached everywhere.
				// Switching a chart to another period on the same market therefore removes the old
				// subscription if the chart was its only listener, releases the market feed in
				// ClearEmpty, and then subscribes it again in CreateSubscription.
				_subscriptions.ForEach(p => { p.RemoveListener(model); });

				ClearEmpty();

				// A match survives only if another live listener kept it through ClearEmpty. A
				// model that was the only listener gets a freshly created tracker even when its
				// settings are unchanged.
				var subscription = FindSubscription(model);

				if (subscription != null)
				{
					subscription.AddListener(model);
				}
				else
				{
					subscription = CreateSubscription(model);
					subscription.AddListener(model);
				}

				// For a new tick tracker this is still the empty array, because its load is
				// asynchronous and the loaded series arrives later through SeriesUpdatedEvent.
				return subscription.GetSeries();
			}
		}

		public void Unsubscribe(IInstrumentChartViewModel model)
		{
			lock (_syncRoot)
			{
				var subscription = FindSubscription(model);

				if(subscription == null) return;

				subscription.RemoveListener(model);

				if (!subscription.HasListeners)
				{
					RemoveSubscription(subscription);
					// The price feed is released here and in the cleanup pass; the disconnect
					// path never calls Unsubscribe on it.
					_priceSubscriptionManager.Unsubscribe(model.Market.MarketId, this);
				}
			}
		}

		private void OnGlobalSettingsChanged(EventArgs args)
		{
			// Runs without the lock, and the new limit affects only subscriptions created
			// afterwards.
			UpdateMaxItemCount();
		}

		private void OnPricesChanged(Dictionary<int, PriceDTO> prices)
		{
			lock (_syncRoot)
			{
				foreach (var subscription in _subscriptions)
				{
					PriceDTO price;
					// A market missing from the snapshot leaves its trackers untouched, while
					// several subscriptions on the same market each receive the same price.
					if (prices.TryGetValue(subscription.MarketId, out price))
					{
						subscription.Update(price);
					}
				}
			}
		}

		private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
		{
			// Only logout matters here: every tracker is stopped and disposed and the list is
			// emptied, so models must call GetSeries again to get data.
			if (args.NewStatus != SessionStatus.LoggedOut) return;
			lock (_syncRoot)
			{
				if (_subscriptions.IsNotEmpty())
				{
					_subscriptions.ForEach(e => e.Dispose());
					_subscriptions.Clear();
				}
			}
		}

		private Subscription CreateSubscription(IInstrumentChartViewModel model)
		{
			var marketId = model.Market.MarketId;
			var periodType = model.Period;
			var priceType = model.SelectedPriceType;
			var barType = model.BarType;

			// This runs for every new subscription, including a second period on a market that is
			// already subscribed.
			_priceSubscriptionManager.Subscribe(marketId, this);

			var tracker = CreateTracker(_tradingApiService, _eventAggregator, marketId, periodType, priceType, _maxItemCount, _barSeriesLogger);
			var subscription = new Subscription(marketId, periodType, priceType, barType, tracker);

			// The tracker starts before the subscription is added to the list, while the caller
			// still holds _syncRoot.
			tracker.Start();
			_subscriptions.Add(subscription);

			return subscription;
		}

		private ISeriesTracker CreateTracker(ITradingApiService tradingApiService, IEventAggregator eventAggregator, int marketId,
			PeriodType periodType, PriceType priceType, int maxItemCount, ILogger barSeriesLogger)
		{
			// Only the Tick period gets the tick tracker; any other period gets a bar tracker
			// driven by a timer built for that period.
			if (periodType == PeriodType.Tick)
			{
				return new TickSeriesTracker(tradingApiService, eventAggregator, marketId, priceType, maxItemCount);
			}

			// The bar type is not passed to either tracker, even though it is part of the
			// subscription key.
			var timer = new BarSeriesTrackerTimerSmart(periodType, _timeService);
			return new BarSeriesTracker(tradingApiService, eventAggregator, marketId, periodType, priceType, maxItemCount, barSeriesLogger, timer, _timeService);
		}

		public Task<PriceBar[]> GetSeries(int marketId, PeriodType period, PriceType priceType, DateRange dateRange)
		{
			// This one-off history fetch is independent of the subscriptions and takes no lock. An
			// empty range asks for the latest bars with Int32.MaxValue as the count, and any other
			// range asks only for bars inside it.
			var result = dateRange.IsEmpty
				? _tradingApiService.GetPriceBars(marketId, period, Int32.MaxValue, priceType)
				: _tradingApiService.GetBarHistoryBetween(marketId, period, Int32.MaxValue, priceType, dateRange);

			// Reading e.Result on a failed fetch throws inside the continuation, so the returned
			// task faults as well.
			return result.ContinueWith(e => PrepareBars(e.Result));
		}

		private static PriceBar[] PrepareBars(MarketHistoryDTO dto)
		{
			var series = dto.GetBars(true).ToArray();
			// Recurrent values are recalculated over the whole converted array before it is
			// returned.
			PriceBar.RecalculateRecurrentValues(series);

			return series;
		}

		private void UpdateMaxItemCount()
		{
			_maxItemCount = _propertyRegistry.GetProperies<ICommonPropertyViewModel>().MaxBarsCount;
		}

		private void RemoveSubscription(Subscription subscription)
		{
			// Disposing the subscription stops and disposes its tracker.
			subscription.Dispose();
			_subscriptions.Remove(subscription);
		}

		private Subscription FindSubscription(IInstrumentChartViewModel model)
		{
			var marketId = model.Market.MarketId;
			var periodType = model.Period;
			var priceType = model.SelectedPriceType;
			var barType = model.BarType;

			// All four keys must match, so two charts on the same market and period with different
			// bar types get separate trackers.
			return _subscriptions.FirstOrDefault(item =>
				item.MarketId == marketId && item.PeriodType == periodType && item.PriceType == priceType && item.BarType == barType);
		}

		/// <summary>
		/// Pairs one tracker with its key and a list of weak listener references. A chart that is
		/// collected without calling Unsubscribe stops counting as a listener, and the timer pass
		/// then removes the subscription.
		/// </summary>
		private sealed class Subscription : IDisposable
		{
			private readonly object _syncRoot = new object();
			private readonly List<WeakReference> _listeners = new List<WeakReference>();
			private readonly ISeriesTracker _seriesTracker;

			public int MarketId { get; }

			public PeriodType PeriodType { get; }

			public PriceType PriceType { get; }

			public BarType BarType { get; }

			public bool HasListeners => GetListenerCount() > 0;

			public Subscription(int marketId, PeriodType periodType, PriceType priceType, BarType barType, ISeriesTracker seriesTracker)
			{
				MarketId = marketId;
				PeriodType = periodType;
				PriceType = priceType;
				BarType = barType;

				_seriesTracker = seriesTracker;
			}

			public void Dispose()
			{
				_seriesTracker.Stop();
				_seriesTracker.Dispose();
			}

			public IDataBar[] GetSeries()
			{
				return _seriesTracker.GetSeries();
			}

			public void AddListener(object listener)
			{
				lock (_syncRoot)
				{
					_listeners.Add(new WeakReference(listener, false));
				}
			}

			public void RemoveListener(object listener)
			{
				lock (_syncRoot)
				{
					// Removes only the first entry whose target is this listener, and does nothing
					// if there is none.
					var result = _listeners.FirstOrDefault(p => p.Target == listener);
					if (result != null)
					{
						_listeners.Remove(result);
					}
				}
			}

			public void Update(PriceDTO tick)
			{
				_seriesTracker.Update(tick);
			}

			/// <summary>
			/// Each call prunes dead references under the subscription's own lock before counting,
			/// so HasListeners has side effects.
			/// </summary>
			private decimal GetListenerCount()
			{
				lock (_syncRoot)
				{
					var deleted = _listeners.Where(p => !p.IsAlive).ToArray();
					_listeners.RemoveRange(deleted);

					return _listeners.Count;
				}
			}
		}
	}
}
