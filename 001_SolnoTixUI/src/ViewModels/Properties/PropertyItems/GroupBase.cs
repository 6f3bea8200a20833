/*
 * Collects property items of type T under one named item, and cascades Update and Set to each
 * child in collection order. An empty group does nothing on either call.
 */
using System.Collections.ObjectModel;
using IxneDor.Collections;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class GroupBase<T> : ItemBase
        where T : ItemBase
    {
        public GroupBase(ILocalizationRegistry localizationRegistry, string nameKey) : base(localizationRegistry, nameKey)
        {
            // The collection exists from construction on, so Children is never null.
            Children = new ObservableCollection<T>();
        }

        /// <summary>
        /// The private setter keeps the same collection instance for the group's lifetime, so
        /// children are added or removed in place.
        /// </summary>
        public ObservableCollection<T> Children
        {
            get; private set;
        }

        public override void Update()
        {
            EnumerableEx.ForEach<T>(Children, p => p.Update());
        }

        public override void Set()
        {
            EnumerableEx.ForEach<T>(Children, p => p.Set());
        }
    }
}
