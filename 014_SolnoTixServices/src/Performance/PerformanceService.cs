/*
 * Tracks timings grouped by counter type and category key, and reports each finished timing to
 * registered listeners. Start finds or creates the category through the factory and starts its
 * counter for the id. Stop looks up an existing counter, stops it and notifies the listeners with
 * the elapsed milliseconds. Abort stops a counter without notifying anyone. Every call first
 * passes the filter, which begins as NullFilter, so nothing is tracked until SetFilter installs a
 * filter that enables counters.
 */
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Performance.Filters;
using System;
using System.Collections.Generic;

namespace SolnoTix.Services.Performance
{
    /// <summary>
    /// Represents the service which performs performance statistics operations: starts/stops counters etc.
    /// </summary>
    public class PerformanceService : IPerformanceService
    {
        private readonly IPerformanceCategoryFactory _categoryFactory;
        private readonly List<IPerformanceServiceListener> _listeners;    // listeners list
        private readonly Dictionary<string, IPerformanceCategory> _categories;  // container for counter categories

        private IPerformanceCounterFilter _filter; // counter filter  

        public PerformanceService(IPerformanceCategoryFactory categoryFactory)
        {
            _categoryFactory = categoryFactory;
            _categories = new Dictionary<string, IPerformanceCategory>();
            _listeners = new List<IPerformanceServiceListener>();
            // With NullFilter installed, every counter stays disabled until a caller sets another
            // filter.
            SetFilter(new NullFilter());
        }

        public void AddListener(IPerformanceServiceListener listener)
        {
            _listeners.Add(listener);
        }
        public void RemoveListener(IPerformanceServiceListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>
        /// Null is rejected, so GetCategory and GetCounter can call _filter without checking it.
        /// </summary>
        public void SetFilter(IPerformanceCounterFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }
            _filter = filter;
        }

        public IPerformanceCategory[] GetCategories()
        {
            // Returns a copy, so categories added later do not appear in an array already handed
            // out.
            return new List<IPerformanceCategory>(_categories.Values).ToArray();
        }

        public void AddHit(PerformanceCounterType counterType, object categoryKey, object id, long hit)
        {
            GetCategory(counterType, categoryKey, id)?.AddHit(id, hit);
        }

        public void Start(PerformanceCounterType counterType, object categoryKey, object id = null)
        {
            // Only Start creates a missing category; Stop and Abort just look one up. Stopping a
            // counter that was never started therefore returns null and notifies no one.
            GetCategory(counterType, categoryKey, id)?.GetOrAddCounter(id).Start();
        }

        public long? Stop(PerformanceCounterType counterType, object category, object id = null)
        {
            var counter = GetCounter(counterType, category, id);
            if (counter == null)
            {
                return null;
            }

            var elapsed = counter.Stop();
            if (elapsed.HasValue)
            {
                // Listeners receive the category key as it was passed, not the combined string
                // key.
                _listeners.ForEach(e => e.Update(counterType, category, elapsed.Value));
            }
            return elapsed;
        }

        public void Abort(PerformanceCounterType counterType, object category, object id = null)
        {
            GetCounter(counterType, category, id)?.Abort();
        }

        private IPerformanceCategory GetCategory(PerformanceCounterType counterType, object categoryKey, object id)
        {
            if (!_filter.IsEnabled(counterType, categoryKey))
            {
                return null;
            }
            var key = GetKey(counterType, categoryKey);
            if (!_categories.TryGetValue(key, out var cat))
            {
                // The id given at first creation fixes the category's kind for all later calls.
                // With PerformanceCategoryFactory, a null id makes a single counter and any other
                // id makes a per-id multi category, even if later calls pass different ids.
                cat = _categoryFactory.Create(counterType, categoryKey, id);
                _categories.Add(key, cat);
            }
            return cat;
        }

        private IPerformanceCounter GetCounter(PerformanceCounterType counter, object category, object id = null)
        {
            if (!_filter.IsEnabled(counter, category))
            {
                return null;
            }
            _categories.TryGetValue(GetKey(counter, category), out var cat);
            // A multi category returns null for an id it has never seen, and that null carries
            // through to Stop and Abort.
            return cat?.GetCounter(id);
        }

        private static string GetKey(PerformanceCounterType type, object category)
        {
            // Joins the type's ToString and the category's ToString with no separator. A type
            // printing as A and a category printing as B give "AB". A null category adds nothing.
            return type + (category != null ? category.ToString() : null);
        }
    }
}
