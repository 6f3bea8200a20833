/*
 * Generic selection item whose choices are an untyped sequence supplied by the caller. The
 * sequence is fixed at construction and exposed through ISelectionPropertyItem.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Collections;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class ListPropertyItem<T> : PropertyItem<T>, ISelectionPropertyItem
    {
        /// <summary>
        /// Only the constructor sets this, and it keeps the caller's sequence reference rather than
        /// a copy.
        /// </summary>
        public IEnumerable Items { get; private set; }

        public ListPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<T> getter, System.Action<T> setter, string name, IEnumerable items)
            : base(localizationRegistry, getter, setter, name)
        {         
            Items = items;
        }
    }
}
