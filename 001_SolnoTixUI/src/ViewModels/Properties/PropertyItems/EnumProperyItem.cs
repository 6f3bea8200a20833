/*
 * A selection property item over Enum values. The caller supplies the choice list, which is passed
 * unchanged to the base SelectionPropertyItem.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;
    using System.Collections.Generic;

    using IxneDor.Core;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;

    public class EnumProperyItem : SelectionPropertyItem<Enum>
    {
        public EnumProperyItem(ILocalizationRegistry localizationRegistry, Func<Enum> getter, Action<Enum> setter,
            string name, IEnumerable<ItemModel<Enum>> items)
            : base(localizationRegistry, getter, setter, name, items)
        {
        }
    }
}
