/*
 * Schedules a one-shot callback shortly before each bar of a fixed period is due, using only the
 * machine clock. Init must run first, creating the timer idle and storing the log delegate; each
 * Restart then computes the next boundary and arms the timer once.
 */
using System;
using System.Threading;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.UI.Business.BarData
{
    internal sealed class BarSeriesTrackerTimer : IBarSeriesTrackerTimer
    {
        private readonly PeriodType _periodType;
        private readonly long _updateInterval;
        private Timer _requestTimer;
        private LogAction _logAction;

        internal BarSeriesTrackerTimer(PeriodType periodType)
        {
            _periodType = periodType;
            // The period value is capped at 10 before taking half its length in milliseconds.
            var periodTypeMin = (PeriodType) Math.Min(10, (int) _periodType);
            _updateInterval = periodTypeMin.TotalMilliseconds()/2;
        }

        public void Init(TimerCallback onTimer, LogAction logAction)
        {
            _requestTimer = new Timer(onTimer);
            _logAction = logAction;
        }

        public void Restart(bool barAdded)
        {
            // Truncated current time plus one period and one second.
            var expectedDate = Normalize(DateTime.UtcNow).AddPeriod(_periodType, 1).AddSeconds(1);
            var waitInterval = (long)(expectedDate - DateTime.UtcNow).TotalMilliseconds;

            if (waitInterval > _updateInterval)
            {
                // Waits longer than _updateInterval fire that much earlier.
                waitInterval = waitInterval - _updateInterval;
            }

            _requestTimer.Change(waitInterval, -1);
        }

        /// <summary>
        /// Ticks are ignored; timing relies on the local clock alone.
        /// </summary>
        public void OnTick(PriceDTO tick)
        {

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

        public DateTime ExpectedBarDate
        {
            get { throw new NotSupportedException(); }
        }

        private DateTime Normalize(DateTime date)
        {
            return date.Truncate(_periodType);
        }
    }

}
