/*
 * Sliding-window rate limiter. It remembers the times of the last MaxRequestCount invocations and,
 * once that many are held, reports how long to wait until the oldest is one second old.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace SolnoTix.Services.Queues
{
    /// <remarks>This class should be used only from a single thread <see cref="GetWaitSpan"/>, <see cref="RegisterInvoke"/></remarks>
    internal class RequestLimiter : IRequestLimiter
    {
        private const int TimeWindowSeconds = 1;
        private const int DefaultMaxRequestCount = 50;
        private readonly TimeSpan _maxTimeout = TimeSpan.FromSeconds(TimeWindowSeconds);
        private readonly List<DateTime> _invocationDates = new List<DateTime>();
        internal readonly int MaxRequestCount;

        public RequestLimiter()
        {
            // A missing or non-numeric WebRequestPerSecondLimit setting falls back to 50.
            if (!int.TryParse(ConfigurationManager.AppSettings.Get("WebRequestPerSecondLimit"), out MaxRequestCount))
            {
                MaxRequestCount = DefaultMaxRequestCount;
            }
        }

        public TimeSpan GetWaitSpan()
        {
            if (_invocationDates.Count < MaxRequestCount)
            {
                return TimeSpan.Zero;
            }

            // Example with a limit of 50: if the oldest of the 50 stored times was 0.4 s ago, the
            // wait is 0.6 s. If it was more than a second ago, the span is negative and the caller
            // treats it as no wait.
            TimeSpan span = _invocationDates[0].AddSeconds(TimeWindowSeconds) - DateTime.Now;
            if (span > _maxTimeout)
            {
                span = _maxTimeout;
            }

            return span;
        }

        public void RegisterInvoke()
        {
            // Drops the oldest time so the list never grows past MaxRequestCount entries.
            if (_invocationDates.Count == MaxRequestCount)
            {
                _invocationDates.RemoveAt(0);
            }
            _invocationDates.Add(DateTime.Now);
        }
    }
}
