/*
 * Acts as both the category and its only counter: every id maps to this object. Start restarts the
 * injected stopwatch, and Stop records the elapsed milliseconds as a hit. Hits from Stop and from
 * AddHit accumulate in one list, which GetHits copies out.
 */
using IxneDor.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.Services.Performance.Counters
{
    /// <summary>
    /// Performance category basic implementation that contains only one counter object.
    /// </summary>
    public class PerformanceCategory : PerformanceCategoryBase, IPerformanceCounter, IPerformanceCategory
    {
        private readonly IStopwatch _stopwatch;
        private readonly List<long> _hits = new List<long>();

        public PerformanceCategory(IStopwatch stopwatch, PerformanceCounterType type, object category) : base(type, category)
        {
            _stopwatch = stopwatch;
        }

        public IPerformanceCounter GetCounter(object id)
        {
            return this;
        }

        public IPerformanceCounter GetOrAddCounter(object id)
        {
            return this;
        }

        /// <summary>
        /// The id is ignored, and the hit joins the same list as the timed results.
        /// </summary>
        public void AddHit(object id, long hit)
        {
            _hits.Add(hit);
        }

        public long[] GetHits()
        {
            return _hits.ToArray();
        }

        public void Start()
        {
            _stopwatch.Restart();
        }

        /// <summary>
        /// Always returns a value. With PerformanceStopwatch, a Stop with no prior Start yields -1,
        /// and that value is stored as a hit too.
        /// </summary>
        public long? Stop()
        {
            _stopwatch.Stop();
            var elapsed = _stopwatch.ElapsedMilliseconds;
            _hits.Add(elapsed);
            return elapsed;
        }

        /// <summary>
        /// Stops the stopwatch but records no hit.
        /// </summary>
        public void Abort()
        {
            _stopwatch.Stop();
        }
    }
}
