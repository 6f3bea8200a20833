/*
 * Wall-clock stopwatch based on DateTime.Now. Restart records a start time, and Stop stores the
 * elapsed whole milliseconds and then clears that start.
 */
namespace SolnoTix.Services.Performance
{
    using System;

    using IxneDor.Interfaces;

    public class PerformanceStopWatch : IStopwatch
    {
        private DateTime? _startDateTime;

        public void Restart()
        {
            _startDateTime = DateTime.Now;
        }

        public void Stop()
        {
            // Calling Stop without a Restart, or calling it twice, gives -1. The cast truncates,
            // so 12.9 ms becomes 12.
            this.ElapsedMilliseconds = _startDateTime.HasValue ? (long)(DateTime.Now - _startDateTime.Value).TotalMilliseconds : -1;
            _startDateTime = null;
        }

        public long ElapsedMilliseconds { get; private set; }
    }
}
