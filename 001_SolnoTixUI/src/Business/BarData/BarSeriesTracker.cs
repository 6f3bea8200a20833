/*
 * Keeps a newest-first list of price bars for one market, period type and price type, and
 * publishes it through SeriesUpdatedEvent. Start loads the first bars from the trading API. After
 * that, Update folds each tick into the head bar (the aux bar), a timer callback re-requests
 * recent bars and merges them in, and a BarHistoryEvent for the same series appends older bars at
 * the tail. Update, AppendBars and AppendBarsHistory change the list under _syncRoot and rebuild
 * _barsArray, the snapshot that GetSeries returns and events carry, when the list changes shape.
 * Events are raised after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix.Charts.Services.Data;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using Prism.Events;

namespace SolnoTix.UI.Business.BarData
{
    internal class BarSeriesTracker : ISeriesTracker
    {
        /// <summary>
        /// Guards _bars, _auxBar and _barsArray between tick updates, timer-driven reloads and
        /// history loads.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly ITradingApiService _tradingApiService;
        /// <summary>
        /// Ordered newest first: index 0 is the current period, new bars are inserted at the front
        /// and history is appended at the end.
        /// </summary>
        private readonly List<PriceBar> _bars = new List<PriceBar>();
        private readonly SeriesUpdatedEvent _seriesUpdatedEvent;
        private readonly ILogger _logger;
        private readonly IBarSeriesTrackerTimer _timer;
        private readonly ITimeService _timeService;
        private readonly IEventAggregator _eventAggregator;
        private readonly int _marketId;
        private readonly PeriodType _periodType;
        private readonly PriceType _priceType;
        /// <summary>
        /// _maxItemCount is the size of each request; _maxCount is the trimming cap, raised by each
        /// history request and then set to the list's real length.
        /// </summary>
        private readonly int _maxItemCount;
        private int _maxCount;
        /// <summary>
        /// Bar built from incoming ticks; while it is in the list it sits at index 0, which
        /// IsFirstBarAux tests by reference. The same object is reused when a new period starts.
        /// </summary>
        private PriceBar _auxBar = new PriceBar();
        /// <summary>
        /// Set when AppendBars removed the aux bar before merging, so MergeBars can correct its
        /// count of new bars.
        /// </summary>
        private bool _wasAuxBarExtracted;
        /// <summary>
        /// Reads _bars[0], so it is only valid while the list is non-empty.
        /// </summary>
        private bool IsFirstBarAux => _auxBar == _bars[0];
        private bool _isDisposed;
        /// <summary>
        /// True while BeginDataRequest awaits the API; the timer callback skips reloads meanwhile.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// Shares the PriceBar objects held in _bars, so tick changes to the aux bar show through
        /// without rebuilding the array.
        /// </summary>
        private IDataBar[] _barsArray = new IDataBar[0];
        /// <summary>
        /// Last tick received; sent with every event and used to measure how many bars a reload
        /// needs.
        /// </summary>
        private PriceDTO _tick;
        /// <summary>
        /// Set once a history request adds no bars; after that all history events are ignored.
        /// </summary>
        private bool _isBarHistoryLimitReached;
        /// <summary>
        /// Non-null while a history request is in flight, which blocks overlapping requests.
        /// </summary>
        private DateTime? _barHistoryRequestedDate;

        public BarSeriesTracker(ITradingApiService tradingApiService,
            IEventAggregator eventAggregator, int marketId, PeriodType periodType, PriceType priceType,
            int maxItemCount, ILogger logger, IBarSeriesTrackerTimer timer, ITimeService timeService)
        {
            _tradingApiService = tradingApiService;
            _eventAggregator = eventAggregator;
            _marketId = marketId;
            _periodType = periodType;
            _priceType = priceType;
            _maxItemCount = maxItemCount;
            _maxCount = maxItemCount;
            _logger = logger;
            _timeService = timeService;
            _seriesUpdatedEvent = eventAggregator.GetEvent<SeriesUpdatedEvent>();
            _timer = timer;
            // The timer calls OnUpdateBarsTimerCallback to trigger reloads and gets Debug for its
            // own logging.
            _timer.Init(OnUpdateBarsTimerCallback, Debug);
            // History requests are handled on the UI thread.
            _eventAggregator.GetEvent<BarHistoryEvent>().SubscribeTask(OnBarHistoryEvent, ThreadOption.UIThread);

            Debug("BarSeriesTracker created");
        }

        public void Dispose()
        {
            Debug("BarSeriesTracker disposed");
            _timer.Dispose();
            _isDisposed = true;
            // After this, GetSeries returns null, and Update and AppendBars return early on
            // _isDisposed.
            _barsArray = null;
            _bars.Clear();
            _eventAggregator.GetEvent<BarHistoryEvent>().UnsubscribeTask(OnBarHistoryEvent);
        }

        public void Start()
        {
            Debug("BarSeriesTracker started");
            BeginDataRequest(_maxItemCount);
        }

        public void Stop()
        {
            // Unlike Dispose, the history subscription stays active and _isDisposed stays false,
            // so Start can load the series again.
            _timer.Stop();
            _bars.Clear();
            _barsArray = new IDataBar[0];
            _tick = null;
        }

        public void Update(PriceDTO tick)
        {
            lock (_syncRoot)
            {
                if (_isDisposed)
                {
                    return;
                }

                // The timer sees every tick, even before any bars are loaded.
                _timer.OnTick(tick);
                // Kept even when no bars exist yet, so the next published event carries it.
                _tick = tick;
                if (_bars.Count == 0)
                {
                    return;
                }

                var value = tick.GetPrice(_priceType);
                // When the head is a loaded bar rather than the aux bar, decide whether the tick
                // opens a new period or continues that head bar.
                if (!IsFirstBarAux)
                {
                    var date = GetStartPeriodDate(tick.TickDate);
                    // The head date is shifted from a UTC calendar date into EST-in-UTC so it
                    // compares with GetStartPeriodDate's result; the new aux date is shifted back
                    // the other way below.
                    var lastBarDate = BarDateCalculator.ShiftUtcCalendarDateToEstTimeInUtc(_bars[0].Date, _periodType);
                    Debug($"Update::aux bar checks marketId={tick.MarketId}");
                    Debug($"Update::aux bar checks (bars[0].Date={_bars[0].Date} => shiftedDate={lastBarDate})");
                    Debug($"Update::aux bar checks TickDate={tick.TickDate} => StartPeriodDate={date}");
                    if (lastBarDate != date)
                    {
                        Debug($"Update::aux bar checks => new bar! at {DateTime.Now}");
                    }

                    // New period: reset the aux bar to a flat bar at the tick price, put it at the
                    // head, drop the oldest bar if the cap is exceeded, and rebuild the snapshot
                    // because the list changed shape.
                    if (lastBarDate != date)
                    {
                        Debug("Update::aux bar must be added (bars[0].Date={0},date={1})", _bars[0].Date, date);
                        _auxBar.Open = value;
                        _auxBar.High = value;
                        _auxBar.Low = value;
                        _auxBar.Close = value;
                        _auxBar.HaOpen = value;
                        _auxBar.Date = BarDateCalculator.ShiftEstTimeInUtcToUtcCalendarDate(date, _periodType);
                        _bars.Insert(0, _auxBar);
                        if (_bars.Count > _maxCount)
                        {
                            _bars.RemoveAt(_bars.Count - 1);
                        }

                        Debug("Update::aux bar must added (bars[0].Date={0},date={1}),barsCount={2}", _bars[0].Date,
                            date, _bars.Count);
                        _barsArray = _bars.Cast<IDataBar>().ToArray();
                    }
                    else
                    {
                        // Same period: adopt the loaded head bar as the aux bar so later ticks
                        // extend it in place.
                        Debug("Update::aux bar set (bars[0].Date={0},date={1}),barsCount={2}", _bars[0].Date, date,
                            _bars.Count);
                        _auxBar = _bars[0];
                    }
                }

                // These mutate the shared object, so _barsArray sees the new high, low and close
                // without a rebuild.
                if (_auxBar.High < value)
                {
                    _auxBar.High = value;
                }

                if (_auxBar.Low > value)
                {
                    _auxBar.Low = value;
                }

                _auxBar.Close = value;
                // The head's HaOpen is the mean of the previous bar's HaOpen and HaClose; e.g. 10
                // and 12 give 11.
                if (_bars.Count > 1)
                {
                    _bars[0].HaOpen = (_bars[1].HaOpen + _bars[1].HaClose) / 2;
                }
            }

            // Published on every tick that reaches here, even when only the head bar's values
            // changed.
            RaiseEvent(false, false, _barsArray);
        }

        public virtual IDataBar[] GetSeries()
        {
            return _barsArray;
        }

        /// <summary>
        /// Skips formatting when debug logging is off; each message is prefixed with market id,
        /// price type and period type.
        /// </summary>
        private void Debug(string format, params object[] args)
        {
            if (!_logger.IsDebugEnabled)
            {
                return;
            }

            var message = string.Format(format, args);
            _logger.Debug("{0}:{1}:{2}::{3}", _marketId, _priceType, _periodType, message);
        }

        private DateTime GetStartPeriodDate(DateTime date)
        {
            return BarDateCalculator.GetStartPeriod(date, _periodType);
        }

        /// <summary>
        /// async void, so callers do not wait; _isBusy is what keeps the timer from starting a
        /// second request.
        /// </summary>
        private async void BeginDataRequest(int barCount)
        {
            _isBusy = true;
            Debug("BeginDataRequest");
            try
            {
                var dto = await _tradingApiService.GetPriceBars(_marketId, _periodType, barCount, _priceType);
                // A request of exactly _maxItemCount bars counts as the first call, which stops
                // AppendBars from reporting a newly opened bar.
                AppendBars(dto, barCount == _maxItemCount);
            }
            catch (Exception exception)
            {
                // Also catches exceptions from AppendBars. Unless disposed, the timer is
                // restarted, the busy flag cleared and an empty series published.
                _logger.Warning("Price bars request failed", exception);
                if (_isDisposed)
                {
                    return;
                }

                _timer.Restart(false);
                _isBusy = false;
                RaiseEvent(false, false, new IDataBar[0]);
            }
        }

        private void AppendBars(MarketHistoryDTO dto, bool isFirstCall)
        {
            Debug("AppendBars::dto.length={0}", dto.PriceBars.Length);

            bool isBarOpened;
            lock (_syncRoot)
            {
                Debug("AppendBars::_isDisposed={0}", _isDisposed);
                if (_isDisposed)
                {
                    return;
                }

                var loadedBars = ToPriceBars(dto);
                _isBusy = false;
                // An empty response leaves the list unchanged and republishes the current
                // snapshot.
                if (loadedBars.Length == 0)
                {
                    _timer.Restart(false);
                    RaiseEvent(false, false);
                    return;
                }

                _wasAuxBarExtracted = false;
                // The aux bar holds tick-built values; it is taken out so the loaded bars, matched
                // by date, can supply that period instead.
                if (_bars.Count > 0 && IsFirstBarAux)
                {
                    _bars.RemoveAt(0);
                    _wasAuxBarExtracted = true;
                }

                Debug("OnGetPriceBars::_wasAuxBarExtracted={0}", _wasAuxBarExtracted);

                var loadedBarCount = MergeBars(loadedBars);
                // Only timer reloads that inserted bars report a newly opened bar; the first load
                // never does.
                isBarOpened = !isFirstCall && loadedBarCount > 0;
                _timer.Restart(isBarOpened);
                if (isBarOpened)
                {
                    Debug("OnGetPriceBars::new bars added ({0})", loadedBarCount);
                }

                PriceBar.RecalculateRecurrentValues(_bars);
                _barsArray = _bars.Cast<IDataBar>().ToArray();
            }
            RaiseEvent(isBarOpened, false);

        }

        /// <summary>
        /// Only one request runs at a time, and only for this tracker's market, period type and
        /// price type.
        /// </summary>
        private async Task OnBarHistoryEvent(BarHistoryData data)
        {
            if (data.MarketId != _marketId || data.PeriodType != _periodType ||
                data.PriceType != _priceType || _isBarHistoryLimitReached || _barHistoryRequestedDate != null)
            {
                return;
            }

            _barHistoryRequestedDate = data.Date;
            // The cap is raised before awaiting, so tick inserts and timer merges during the wait
            // trim against the larger cap; on success it becomes the real list length.
            _maxCount += _maxItemCount;

            Debug("OnBarHistoryEvent::_barHistoryRequestedDate={0},_maxItemCount={1},_maxCount={2},_isBarHistoryLimitReached={3}",
                _barHistoryRequestedDate, _maxItemCount, _maxCount, _isBarHistoryLimitReached);

            try
            {
                var dto = await _tradingApiService.GetBarHistoryBefore(_marketId, _periodType,
                                                                       _maxItemCount, _priceType, data.Date);
                AppendBarsHistory(dto);
            }
            catch (Exception exception)
            {
                _logger.Warning("Price bars history request failed", exception);
                if (_isDisposed)
                {
                    return;
                }

                // Clearing the pending date lets the next history event retry; the raised cap is
                // kept.
                _barHistoryRequestedDate = null;
            }
        }

        /// <summary>
        /// History only appends at the tail, so the aux bar at the head stays in place.
        /// </summary>
        private void AppendBarsHistory(MarketHistoryDTO dto)
        {
            bool barsLoaded;
            lock (_syncRoot)
            {
                var loadedBars = ToPriceBars(dto, true);
                Debug("AppendBarsHistory::loadedBarsCount={0}", loadedBars.Length);

                var loadedBarCount = MergeHistoryBeforeBars(loadedBars);
                barsLoaded = loadedBarCount > 0;
                // The cap follows the list, so later trims keep all loaded history.
                _maxCount = _bars.Count;
                // An empty merge marks history as exhausted, which stops every later history
                // request.
                _isBarHistoryLimitReached = !barsLoaded;
                _barHistoryRequestedDate = null;

                if (loadedBarCount > 0)
                {
                    Debug("OnGetBarHistoryBefore::new bars added ({0})", loadedBarCount);
                }

                PriceBar.RecalculateRecurrentValues(_bars);
                _barsArray = _bars.Cast<IDataBar>().ToArray();
            }
            // Both flags carry whether any older bars were added.
            RaiseEvent(barsLoaded, barsLoaded);
        }

        /// <summary>
        /// Both lists are newest first. Loaded bars dated at or after the current oldest bar are
        /// skipped, and everything from the first older one on is appended.
        /// </summary>
        private int MergeHistoryBeforeBars(IList<PriceBar> bars)
        {
            Debug("MergeHistoryBeforeBars::loadedBars={0},loadCount={1}",
                string.Join(",", bars.Take(5).Select(e => e.Date)),
                bars.Count);

            Debug("MergeHistoryBeforeBars::currntBars={0},barsCount={1}",
                string.Join(",", _bars.Skip(Math.Max(0, _bars.Count - 5)).Select(e => e.Date)), _bars.Count);

            // With no current bars, everything loaded is taken.
            if (_bars.Count == 0)
            {
                _bars.AddRange(bars);
                return bars.Count;
            }

            var count = 0;
            for (var index = 0; index < bars.Count; index++)
            {
                if (bars[index].Date >= _bars[_bars.Count - 1].Date)
                {
                    continue;
                }

                // Bars after the first older one are appended unchecked, relying on descending
                // order. E.g. current oldest 10:00 and loaded [10:05, 10:00, 9:55, 9:50] append
                // 9:55 and 9:50 and return 2.
                _bars.AddRange(bars.Skip(index));
                count = bars.Count - index;
                break;
            }

            Debug("MergeHistoryBeforeBars::mergedBars={0}...{1},addedBarCount={2},barsCount={3}",
                string.Join(",", _bars.Take(5).Select(e => e.Date)),
                string.Join(",", _bars.Skip(Math.Max(0, _bars.Count - 5)).Select(e => e.Date)),
                count, _bars.Count);

            return count;
        }

        private static PriceBar[] ToPriceBars(MarketHistoryDTO dto, bool ignorePartial = false)
        {
            return dto.GetBars(ignorePartial).ToArray();
        }

        /// <summary>
        /// Publishes the array it is given, not necessarily _barsArray, together with the last
        /// tick.
        /// </summary>
        private void RaiseEvent(bool isBarOpened, bool isHistoryBarOpened, IDataBar[] bars)
        {
            Debug("RaiseEvent::isBarOpened={0},isHistoryBarOpened={1},bars={2}", isBarOpened, isHistoryBarOpened,
                string.Join(",", bars.Take(5).Select(e => e.Date)));
            _seriesUpdatedEvent.Publish(new SeriesUpdatedEventArgs(isBarOpened, _marketId, _periodType,
                _priceType, bars, _tick, isHistoryBarOpened));
        }

        private void RaiseEvent(bool isBarOpened, bool isHistoryBarOpened = false)
        {
            Debug("RaiseEvent::isBarOpened={0}", isBarOpened);
            RaiseEvent(isBarOpened, isHistoryBarOpened, _barsArray);
        }

        /// <summary>
        /// Both lists are newest first. The oldest loaded bar is found in the current list by date,
        /// and only loaded bars newer than the current head are inserted in front; overlapping
        /// current bars are kept. Returns a count of newly opened bars, not of inserted bars.
        /// </summary>
        private int MergeBars(IList<PriceBar> bars)
        {
            Debug("MergeBars::loadedBars={0},loadCount={1}",
                string.Join(",", bars.Take(5).Select(e => e.Date)),
                bars.Count);

            Debug("MergeBars::currntBars={0},barsCount={1}",
                string.Join(",", _bars.Take(5).Select(e => e.Date)), _bars.Count);

            if (_bars.Count == 0)
            {
                _bars.AddRange(bars);
                return bars.Count;
            }

            var sum = 0;
            // E.g. current [10:02, 10:01, 10:00] and loaded [10:04, 10:03, 10:02, 10:01]: 10:01
            // matches index 1, so i starts at 4-2-1=1 and 10:03 then 10:04 go in front, sum 2. If
            // no date matches, nothing is inserted.
            for (var index = 0; index < bars.Count && index < _bars.Count; index++)
            {
                if (bars[bars.Count - 1].Date != _bars[index].Date)
                {
                    continue;
                }

                for (var i = bars.Count - 2 - index; i >= 0; i--)
                {
                    _bars.Insert(0, bars[i]);
                    sum++;
                }

                break;
            }
            // The removed aux bar's period comes back from the load, so it is not counted as new.
            if (_wasAuxBarExtracted)
            {
                sum--;
            }

            // Drops bars from the oldest end when the list is longer than _maxCount.
            for (var index = 0; index < _bars.Count - _maxCount; index++)
            {
                _bars.RemoveAt(_bars.Count - 1);
            }

            // If the newest loaded bar is at or after the timer's ExpectedBarDate truncated to the
            // period, the aux bar's period counts as new again.
            var expectedBarTime = _timer.ExpectedBarDate.Truncate(_periodType);
            if (_wasAuxBarExtracted && expectedBarTime <= bars[0].Date)
            {
                sum++;
            }

            Debug("MergeBars::mergedBars={0},_wasAuxBarExtracted={1},addedBarCount={2},IsFirstBarAux={3},expectedBarTime={4},barsCount={5}",
                string.Join(",", _bars.Take(5).Select(e => e.Date)),
                _wasAuxBarExtracted,
                sum, IsFirstBarAux, expectedBarTime, _bars.Count);

            return sum;
        }

        /// <summary>
        /// Requests the elapsed periods plus the last closed bar, which gives MergeBars an
        /// overlapping date to match on.
        /// </summary>
        private void OnUpdateBarsTimerCallback(object _)
        {
            Debug("OnUpdateBarsTimerCallback::_isBusy={0}", _isBusy);
            if (_isBusy)
            {
                return;
            }

            var barCount = GetNumberOfBarsToLoad();
            barCount++; /* Last bar*/

            Debug("OnUpdateBarsTimerCallback::bars to load={0}", barCount);
            // With no bars, GetNumberOfBarsToLoad returns -1, so barCount is 0 and no request
            // starts.
            if (barCount < 1)
            {
                return;
            }

            BeginDataRequest(barCount);
        }

        /// <summary>
        /// Returns -1 for an empty list, 1 when only the aux bar exists, and otherwise the Diff by
        /// period from the last closed bar to the last tick, or to the current UTC time before any
        /// tick.
        /// </summary>
        private int GetNumberOfBarsToLoad()
        {
            lock (_syncRoot)
            {
                if (_bars.Count == 0)
                {
                    return -1;
                }

                if (_bars.Count == 1 && IsFirstBarAux)
                {
                    Debug("GetNumberOfBarsToLoad::IsFirstBarAux={0},lastTickDate={1}", IsFirstBarAux,
                        _tick?.TickDate ?? _bars[0].Date);
                    return 1;
                }

                // The aux bar is still open, so the last closed bar is the next one. E.g. if Diff
                // gives 3, the callback requests 4 bars.
                var lastClosedBarIndex = IsFirstBarAux ? 1 : 0;
                var lastTickDate = _tick?.TickDate ?? _timeService.UtcNow;
                Debug("GetNumberOfBarsToLoad::IsFirstBarAux={0},lastTickDate={1},lastClosedBarIndex={2},last closed bar date={3}",
                    IsFirstBarAux, lastTickDate, lastClosedBarIndex, _bars[lastClosedBarIndex].Date);
                return (int)_bars[lastClosedBarIndex].Date.Diff(lastTickDate, _periodType);
            }
        }
    }
}
