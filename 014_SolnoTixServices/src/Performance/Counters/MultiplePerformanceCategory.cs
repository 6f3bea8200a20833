/*
 * Keeps one child category per counter id, so a single category key can time several ids
 * separately. Children are created on demand through the factory. GetCounter, GetOrAddCounter and
 * AddHit find or create the child for an id and forward to it. GetHits flattens every child's hits
 * into one array.
 */
using System;
using System.Collections;
using System.Linq;

namespace SolnoTix.Services.Performance.Counters
{
    /// <summary>
    /// Performance category instance for multiple counter and counter categories.
    /// </summary>
    public class MultiplePerformanceCategory : PerformanceCategoryBase, IPerformanceCategory
    {
        private readonly IPerformanceCategoryFactory _factory;
        private readonly Hashtable _categories = new Hashtable();
        
        public MultiplePerformanceCategory(IPerformanceCategoryFactory factory, PerformanceCounterType type, object category) : base(type, category)
        {
            _factory = factory;
        }

        public IPerformanceCounter GetCounter(object id)
        {
            return GetCounter(id, false);
        }

        public IPerformanceCounter GetOrAddCounter(object id)
        {
            return GetCounter(id, true);
        }

        public void AddHit(object id, long hit)
        {
            // A missing child is always created here before the hit is passed on. A null id
            // records nothing.
            GetCategory(id, true)?.AddHit(id, hit);
        }

        public long[] GetHits()
        {
            return _categories.Values.Cast<IPerformanceCategory>().SelectMany(e => e.GetHits()).ToArray();
        }

        private IPerformanceCounter GetCounter(object id, bool needToAdd)
        {
            // Children are made with a null id. With PerformanceCategoryFactory each child is
            // therefore a single PerformanceCategory, which returns itself as the counter whatever
            // id it is given.
            return GetCategory(id, needToAdd)?.GetCounter(null);
        }

        private IPerformanceCategory GetCategory(object id, bool needToAdd)
        {
            if (id == null)
            {
                return null;
            }
            // A missing key reads as null from the Hashtable, so the pattern fails. A child is
            // then created only when needToAdd is set; otherwise null is returned.
            if (!(_categories[id] is IPerformanceCategory cat))
            {
                if (!needToAdd)
                {
                    return null;
                }
                cat = _factory.Create(Type, Category, null);
                _categories.Add(id, cat);
            }
            return cat;
        }
    }
}
