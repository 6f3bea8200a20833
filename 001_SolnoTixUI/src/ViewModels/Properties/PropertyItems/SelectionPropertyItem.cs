/*
 * Generic selection item whose typed choices are given by the caller at construction and exposed
 * read-only. The list is stored as passed and not rebuilt from localized keys.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Collections;
    using System.Collections.Generic;

    using IxneDor.Core;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class SelectionPropertyItem<T> : PropertyItem<T>, ISelectionPropertyItem
    {
        private readonly IEnumerable<ItemModel<T>> _items;

        public IEnumerable<ItemModel<T>> Items { get { return _items; } }

        public SelectionPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<T> getter, System.Action<T> setter, string name, IEnumerable<ItemModel<T>> items)
            : base(localizationRegistry, getter, setter, name)
        {
            _items = items;
        }
    }
}
