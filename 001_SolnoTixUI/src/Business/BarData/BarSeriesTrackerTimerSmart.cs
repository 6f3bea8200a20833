/*
 * Schedules a one-shot callback for the next bar using the server clock offset learned from ticks,
 * and retries when the bar has not yet arrived. OnTick records the offset of server time from the
 * time service; Restart uses it to set ExpectedBarDate and the wait, and SetTimer arms the timer.
 * When Restart reports no new bar, DoNextAttempt reschedules short retries until the attempt
 * counter reaches 6, after which a full recomputation follows. Init must be called before any
 * other method.
 */
using System;
using System.Threading;
using GALVENO.Services.Time;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.UI.Business.BarData
{
    internal class BarSeriesTrackerTimerSmart : IBarSeriesTrackerTimer
    {
        private readonly ITimeService _timeService;
        private readonly PeriodType _periodType;
        private readonly TimeSpan? _updateMinMaxInterval;
        private Timer _requestTimer;
        private LogAction _logAction;
        private TimeSpan _serverSpan;
        private DateTime _expectedBarLocalTime;
        private int? _attempt;

        /// <summary>
        /// Next bar boundary on the server clock, plus one second, set by each full Restart.
        /// </summary>
        public DateTime ExpectedBarDate { get; private set; }

        internal BarSeriesTrackerTimerSmart(PeriodType periodType, ITimeService timeService)
        {
            _periodType = periodType;
            _timeService = timeService;

            // Periods ordered before MinX5 leave the interval null, so they wait until the bar
            // itself.
            if (((int)PeriodType.MinX5) > (int) _periodType) return;

            var periodTypeMin = (PeriodType)Math.Min(10, (int)_periodType);
            var updateInterval = periodTypeMin.TotalMilliseconds() / 2;
            _updateMinMaxInterval = TimeSpan.FromMilliseconds(updateInterval);
        }

        public void Init(TimerCallback onTimer, LogAction logAction)
        {
            _requestTimer = new Timer(onTimer);
            _logAction = logAction;
        }

        public void Restart(bool barAdded)
        {
            _logAction("Restart::barAdded={0},_attempt={1}", barAdded, _attempt);

            // A retry sequence is running; only a call with barAdded true or an exhausted sequence
            // falls through to a full recomputation.
            if (_attempt.HasValue)
            {
                if (!barAdded && DoNextAttempt())
                {
                    return;
                }
            }

            var localDate = _timeService.UtcNow;

            ExpectedBarDate = GetNextBarDate(localDate + _serverSpan);

            var waitInterval = GetWaitInterval(localDate);

            _expectedBarLocalTime = localDate + waitInterval;
            _attempt = 1;

            // Long waits fire after the capped interval instead, with _attempt at 6 so the
            // following Restart recomputes rather than retries.
            if (_updateMinMaxInterval.HasValue && waitInterval > _updateMinMaxInterval.Value)
            {
                _expectedBarLocalTime = localDate + _updateMinMaxInterval.Value;
                _attempt = 6;
            }
            else
            {
                _expectedBarLocalTime = localDate + waitInterval;
                _attempt = 1;
            }

            _logAction("Restart::localDate={0},_expectedBarLocalTime={1},waitInterval={2}," +
                       "_updateMinMaxInterval={3},_serverSpan={4}",
                       localDate, _expectedBarLocalTime, waitInterval, _updateMinMaxInterval, _serverSpan);

            SetTimer();
        }

        private TimeSpan GetWaitInterval(DateTime localDate)
        {
            // Offsets under a second are ignored and the local clock is used directly.
            if (Math.Abs(_serverSpan.TotalSeconds) < 1)
            {
                var ltnextBarDate = GetNextBarDate(localDate);
                return ltnextBarDate - localDate;
            }

            var span = RemovePeriods(_serverSpan, _periodType);
            _logAction("GetWaitInterval::_serverSpan={0},span(periods removed)={1}",
                       _serverSpan, span);

            // The clock is shifted by the leftover offset, and the wait runs from that shifted
            // time to its next boundary.
            var nextBarDate = localDate + span;
            nextBarDate = GetNextBarDate(nextBarDate);

            return nextBarDate - (localDate + span);
        }

        private TimeSpan RemovePeriods(TimeSpan span, PeriodType periodType)
        {
            var spanInMilliseconds = periodType.TotalMilliseconds();
            // With a period of 60000 ms, a span of -150 s drops two whole periods and leaves -30
            // s; the sign is kept.
            var periodCount = Math.Truncate(Math.Abs(span.TotalMilliseconds)/spanInMilliseconds);

            var correction = TimeSpan.FromMilliseconds(periodCount * spanInMilliseconds);

            return span.TotalMilliseconds > 0 ? span - correction : span + correction;
        }

        public void OnTick(PriceDTO tick)
        {
            // Until a tick arrives the offset stays zero.
            _serverSpan = tick.TickDate - _timeService.UtcNow;
        }

        public void Stop()
        {
            _logAction("BarSeriesTrackerTimer stopped");
            _requestTimer.Change(-1, -1);
        }

        public void Dispose()
        {
            _logAction("BarSeriesTrackerTimer disposed");
            _requestTimer.Dispose();
        }

        private void SetTimer()
        {
            var waitInterval = (long)(_expectedBarLocalTime - _timeService.UtcNow).TotalMilliseconds;
            // A past target fires at once; Timer.Change rejects negative due times other than -1.
            if (waitInterval < 0)
            {
                waitInterval = 0;
            }

            _logAction("SetTimer::_attempt={0},waitInterval={1},_updateMinMaxInterval={2}," +
                       "_expectedBarLocalTime={3},_serverSpan={4}",
                       _attempt, waitInterval, _updateMinMaxInterval, _expectedBarLocalTime, _serverSpan);

            _requestTimer.Change(waitInterval, -1);
        }

        private bool DoNextAttempt()
        {
            if (_attempt == 6)
            {
                _logAction("DoNextAttempt [false]::_attempt={0},_updateMinMaxInterval={1},_expectedBarLocalTime={2}," +
                           "_serverSpan={3}",
                           _attempt, _updateMinMaxInterval, _expectedBarLocalTime, _serverSpan);

                return false;
            }

            _attempt = _attempt + 1;

            _logAction("DoNextAttempt [true]::_attempt={0},_updateMinMaxInterval={1},_expectedBarLocalTime={2}," +
                       "_serverSpan={3}",
                       _attempt, _updateMinMaxInterval, _expectedBarLocalTime, _serverSpan);

            // From attempt 1, retries 2 to 5 follow at one-second steps and attempt 6 after ten
            // seconds.
            _requestTimer.Change(_attempt == 6 ? 10000 : 1000, -1);

            return true;
        }

        private DateTime GetNextBarDate(DateTime date)
        {
            return date.Truncate(_periodType).AddPeriod(_periodType, 1).AddSeconds(1);
        }
    }
}
