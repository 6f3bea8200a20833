/*
 * A base for property items chosen from a list. It adds an abstract Items sequence of labelled
 * values on top of PropertyItem's getter and setter handling, and exposes it through
 * ISelectionPropertyItem. The constructor without a localization registry uses PropertyItem's
 * protected path that takes only a name.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;
    using System.Collections.Generic;

    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using IxneDor.Core;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;

    public abstract class SelectionPropertyItemBase<T> : PropertyItem<T>, ISelectionPropertyItem
    {
        public abstract IEnumerable<ItemModel<T>> Items { get; }

        protected SelectionPropertyItemBase(ILocalizationRegistry localizationRegistry, Func<T> getter, Action<T> setter,
            string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        protected SelectionPropertyItemBase(Func<T> getter, Action<T> setter, string name)
            : base(getter, setter, name)
        {
        }
    }
}
