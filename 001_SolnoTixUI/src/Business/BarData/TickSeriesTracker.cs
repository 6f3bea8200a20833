/*
 * Keeps a tick chart as a newest-first list of one-price bars. Start loads up to the item limit of
 * recent ticks, drops repeated timestamps, reverses the order and publishes the series. Each
 * Update then replaces or prepends the newest bar, trims to the limit and publishes again.
 * _ticksArray is a snapshot rebuilt after each change, and GetSeries returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using Prism.Events;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.UI.Business.BarData
{
	public sealed class TickSeriesTracker : ISeriesTracker
	{
		private readonly ITradingApiService _tradingApiService;
		private readonly int _marketId;
		private readonly SeriesUpdatedEvent _seriesUpdatedEvent;
		private PriceDTO _tick;
		private readonly PriceType _priceType;
		private readonly int _maxItemCount;
		private List<IPriceBar> _ticks = new List<IPriceBar>();
		private IDataBar[] _ticksArray = new IDataBar[0];

		public TickSeriesTracker(ITradingApiService tradingApiService, IEventAggregator eventAggregator, int marketId, PriceType priceType, int maxItemCount)
		{
			_tradingApiService = tradingApiService;
			_marketId = marketId;
			_priceType = priceType;
			_maxItemCount = maxItemCount;
			_seriesUpdatedEvent = eventAggregator.GetEvent<SeriesUpdatedEvent>();
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Because this is async void, CreateSubscription regains control at the first await; any
		/// failure publishes an empty series instead of reaching the caller.
		/// </summary>
		public async void Start()
		{
			try
			{
				var ticks = (await _tradingApiService.GetPriceTicks(_marketId, _maxItemCount)).PriceTicks.ToList();

				for (var i = 0; i < ticks.Count - 1; i++)
				{
					// Keeps the first tick of each run with an equal TickDate, so timestamps t1,
					// t1, t2 leave the first t1 and t2.
					while (i < ticks.Count - 1 && ticks[i].TickDate == ticks[i + 1].TickDate)
					{
						ticks.RemoveAt(i + 1);
					}
				}

				var bars = ticks.Select(item => new PriceBar { Close = item.Price, Open = item.Price, Date = item.TickDate, High = item.Price, Low = item.Price });
				// Reversed so that index 0 is the bar Update treats as the newest.
				_ticks = new List<IPriceBar>(bars.Reverse());
				_ticksArray = _ticks.Cast<IDataBar>().ToArray();
				UpdateRecurrentValues();
				RaiseEvent(false);
			}
			catch (Exception)
			{
				RaiseEvent(false, new IDataBar[0]);
			}
		}

		public void Stop()
		{
			_ticks.Clear();
			_ticksArray = new IDataBar[0];
			_tick = null;
		}

		public void Update(PriceDTO tick)
		{
			_tick = tick;

			// Live ticks are not turned into bars until the initial load has filled the list, but
			// _tick is still stored and goes out with the next event.
			if (_ticks.Count == 0) return;

			var bar = new PriceBar(tick, _priceType);

			// replace if same date
			if (bar.Date == _ticks[0].Date)
			{
				_ticks[0] = bar;
			}
			else // subtitute last bar if limit is reached
			{
				_ticks.Insert(0, bar);
				// Keeps at most _maxItemCount bars by dropping the oldest one from the end.
				if (_ticks.Count > _maxItemCount)
				{
					_ticks.RemoveAt(_ticks.Count - 1);
				}
			}

			if (_ticks.Count > 1)
			{
				// Only the new or replaced bar is recomputed, as the mean of its predecessor's
				// HaOpen and HaClose; for example, 10 and 12 give 11.
				_ticks[0].HaOpen = (_ticks[1].HaOpen + _ticks[1].HaClose)/2.0m;
			}

			_ticksArray = _ticks.Cast<IDataBar>().ToArray();

			RaiseEvent(true);
		}

		public IDataBar[] GetSeries()
		{
			return _ticksArray;
		}

		private void RaiseEvent(bool isBarOpened)
		{
			RaiseEvent(isBarOpened, _ticksArray);
		}

		private void RaiseEvent(bool isBarOpened, IDataBar[] bars)
		{
			_seriesUpdatedEvent.Publish(new SeriesUpdatedEventArgs(isBarOpened, _marketId, PeriodType.Tick, _priceType, bars, _tick));
		}

		private void UpdateRecurrentValues()
		{
			if (_ticks.Count < 1) return;

			// start calculation from the very first bar to the open bar
			_ticks[_ticks.Count - 1].HaOpen = _ticks[_ticks.Count - 1].Open;
			// Walks from the oldest bar toward index 0 so that each bar uses its already updated
			// predecessor, with the oldest bar seeded with its Open.
			for (int i = _ticks.Count - 2; i >= 0; i--)
			{
				var prevBar = _ticks[i + 1];
				_ticks[i].HaOpen = (prevBar.HaOpen + prevBar.HaClose)/2.0m;
			}
		}
	}
}
