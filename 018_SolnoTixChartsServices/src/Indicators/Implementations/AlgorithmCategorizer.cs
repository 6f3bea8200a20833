/*
 * Builds, once at construction, adapter lists for the user and system algorithm types and a
 * combined list, each sorted by Name, and serves them by ItemCategory. The derived class supplies
 * CreateAdapter, and any type for which it returns null is left out of every list. The quick list
 * is the only category stored later: SetQuickList replaces it and publishes the TEvent event,
 * after which subscribers can read it back through GetObjects.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Algo.Core.Interfaces;
    using Prism.Events;

    public abstract class AlgorithmCategorizer<TIAdapter, TEvent> : IAlgorithmCategorizer<TIAdapter> where TIAdapter : class, IAlgorithmAdapter where TEvent : PubSubEvent<EventArgs>, new()
    {
        private readonly TEvent _quickListChangedEvent;

        protected AlgorithmCategorizer(
            IEnumerable<Type> userTypes,
            Type[] systemTypes,
            IEventAggregator eventAggregator)
        {
            var user = userTypes.Select(CreateAdapter).Where(e => e != null).OrderBy(e => e.Name).ToArray();
            var system = systemTypes.Select(CreateAdapter).Where(e => e != null).OrderBy(e => e.Name).ToArray();
            // All is sorted again after the concatenation; OrderBy is stable, so when a user and a
            // system adapter share a Name the user one comes first.
            var all = user.Concat(system).OrderBy(e => e.Name).ToArray();

            _quickListChangedEvent = eventAggregator.GetEvent<TEvent>();

            Pool = new Dictionary<ItemCategory, TIAdapter[]>
            {
                {ItemCategory.All, all},
                {ItemCategory.User, user},
                {ItemCategory.System, system}
            };
        }

        protected abstract TIAdapter CreateAdapter(Type type);

        protected Dictionary<ItemCategory, TIAdapter[]> Pool { get; }

        /// <summary>
        /// Returns the stored array itself, not a copy. QuickList has no entry until SetQuickList
        /// has run, so asking for it earlier throws KeyNotFoundException.
        /// </summary>
        public virtual TIAdapter[] GetObjects(ItemCategory category)
        {
            return Pool[category];
        }

        public virtual void SetQuickList(TIAdapter[] items)
        {
            Pool[ItemCategory.QuickList] = items;
            OnQuickListChanged();
        }

        protected void OnQuickListChanged()
        {
            _quickListChangedEvent.Publish(EventArgs.Empty);
        }
    }
}
