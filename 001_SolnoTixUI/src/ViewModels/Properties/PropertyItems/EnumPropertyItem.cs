/*
 * Exposes any enum value as a selection property. It passes the caller's item list and accessors
 * unchanged to the base class and adds no behavior.
 */
using System;
using System.Collections.Generic;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class EnumPropertyItem : SelectionPropertyItem<Enum>
    {
        public EnumPropertyItem(ILocalizationRegistry localizationRegistry, Func<Enum> getter, Action<Enum> setter,
            string name, IEnumerable<ItemModel<Enum>> items)
            : base(localizationRegistry, getter, setter, name, items)
        {
        }
    }
}
