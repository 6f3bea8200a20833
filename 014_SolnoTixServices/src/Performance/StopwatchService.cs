/*
 * Keeps one running stopwatch per caller-supplied key. Start creates one from the factory and
 * starts it; Stop removes it and returns its elapsed milliseconds. A duplicate Start is logged and
 * ignored, and the first stopwatch keeps running. A Stop for an unknown key is logged and returns
 * null.
 */
using IxneDor.Interfaces;
using IxneDor.Logging;
using System;
using System.Collections.Generic;

namespace SolnoTix.Services.Performance
{
    public class StopwatchService : IStopwatchService
    {
        private readonly Func<IStopwatch> _getStopwatch;
        private readonly ILogger _logger;
        private readonly Dictionary<object, IStopwatch> _stopwatches = new Dictionary<object, IStopwatch>();
        
        public StopwatchService(Func<IStopwatch> getStopwatch, ILogger logger)
        {
            _getStopwatch = getStopwatch;
            _logger = logger;
        }

        public void Start(object key)
        {
            if (_stopwatches.ContainsKey(key))
            {
                _logger.Warning("Stopwatch with key {0} already added", key);
                return;
            }
            var stopwatch = _getStopwatch();
            stopwatch.Restart();
            _stopwatches.Add(key, stopwatch);
        }
        public long? Stop(object key)
        {
            if (_stopwatches.TryGetValue(key, out var stopwatch))
            {
                // Removing the entry first lets the same key be started again later. The elapsed
                // time is still read from the removed stopwatch.
                _stopwatches.Remove(key);
                stopwatch.Stop();
                return stopwatch.ElapsedMilliseconds;
            }
            _logger.Warning("Stopwatch with key {0} was not found", key);
            return null;
        }
    }
}
