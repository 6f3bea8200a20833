/*
 * Extends the base categorizer with two categories computed from per-algorithm info records. The
 * quick list comes from records flagged InQuickList, and the frequently-used list is ranked by
 * AddedCount. The provider's Changed event drives OnQuickListChanged. SetQuickList writes the
 * flags into the provider before handing the items to the base class. On a login that loaded no
 * saved records, every System adapter is flagged, which seeds the quick list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.Services.Info
{
    public abstract class AlgorithmCategorizerEx<TIAdapter, TEvent> : AlgorithmCategorizer<TIAdapter, TEvent>
    where TIAdapter : class, IAlgorithmAdapter
    where TEvent : PubSubEvent<EventArgs>, new()
    {
        private readonly IInfoProvider _infoProvider;
        private readonly ISession _session;

        protected AlgorithmCategorizerEx(IEnumerable<Type> userTypes, Type[] systemTypes, IInfoProvider infoProvider, ISession session, IEventAggregator aggregator) : base(userTypes, systemTypes, aggregator)
        {
            _infoProvider = infoProvider;
            _session = session;
            // Stays subscribed for the object's lifetime, so the handler also runs when GetInfo
            // creates a record.
            _infoProvider.Changed += OnInfoChanged;
        }

        public override TIAdapter[] GetObjects(ItemCategory category)
        {
            switch (category)
            {
                case ItemCategory.FrequentlyUsed:
                    return (GetFrequentlyUsed());
                case ItemCategory.QuickList:
                    return GetQuickList();
                default:
                    return base.GetObjects(category);
            }
        }

        public override void SetQuickList(TIAdapter[] items)
        {
            // Existing flags are all cleared first, so adapters missing from items lose their
            // flag.
            foreach (AlgoInfo info in _infoProvider.GetAll())
            {
                info.InQuickList = false;
            }
            foreach (TIAdapter item in items)
            {
                // GetInfo creates a record for an unseen TypeId, which raises Changed and so calls
                // OnInfoChanged once per new record.
                AlgoInfo info = _infoProvider.GetInfo(item.TypeId);
                info.InQuickList = true;
            }
            base.SetQuickList(items);
        }

        private void OnInfoChanged(object sender, InfoEventArgs args)
        {
            // InfoProvider raises Guid.Empty after a session load or clear, so seeding runs only
            // on a login that found no saved data. Per-record changes go straight to the
            // notification.
            if (args.Id == Guid.Empty && _session.Status == SessionManagement.SessionStatus.LoggedIn && _infoProvider.IsNew)
            {
                TIAdapter[] adapters = GetObjects(ItemCategory.System);
                foreach (TIAdapter adapter in adapters)
                {
                    AlgoInfo info = _infoProvider.GetInfo(adapter.TypeId);
                    info.InQuickList = true;
                }
            }
            // Every change, including a per-record one, is forwarded as a quick-list change.
            OnQuickListChanged();
        }

        private TIAdapter[] GetQuickList()
        {
            Guid[] quickList = _infoProvider.GetAll().Where(e => e.InQuickList).Select(e => e.Key).ToArray();
            // Only All-pool adapters are returned, sorted by name. Flagged keys with no
            // adapter are ignored.
            return Pool[ItemCategory.All].Where(e => quickList.Contains(e.TypeId)).OrderBy(e => e.Name).ToArray();
        }

        private TIAdapter[] GetFrequentlyUsed()
        {
            TIAdapter[] allAdapters = Pool[ItemCategory.All];

            // Records with AddedCount 0 are skipped and the rest are sorted descending. Keys with
            // no All-pool adapter drop out before Take, so at most 20 adapters come back. Example:
            // counts 5, 0 and 9 give the 9 adapter, then the 5 adapter.
            return _infoProvider.GetAll().Where(e => e.AddedCount != 0).OrderByDescending(e => e.AddedCount).Select(e => allAdapters.FirstOrDefault(a => a.TypeId == e.Key)).Where(e => e != null).Take(20).ToArray();
        }
    }
}
