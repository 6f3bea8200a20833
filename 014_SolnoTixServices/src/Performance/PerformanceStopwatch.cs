/*
 * Measures wall-clock time using DateTime.Now between Restart and Stop. A Stop with no running
 * start sets ElapsedMilliseconds to -1. Each Stop clears the start, so a second Stop also reads
 * -1.
 */
using IxneDor.Interfaces;
using System;

namespace SolnoTix.Services.Performance
{
    public class PerformanceStopwatch : IStopwatch
    {
        private DateTime? _startDateTime;

        public void Restart()
        {
            _startDateTime = DateTime.Now;
        }

        public void Stop()
        {
            ElapsedMilliseconds = _startDateTime.HasValue 
                ? (long)(DateTime.Now - _startDateTime.Value).TotalMilliseconds 
                : -1;
            _startDateTime = null;
        }

        public long ElapsedMilliseconds { get; private set; }
    }
}
