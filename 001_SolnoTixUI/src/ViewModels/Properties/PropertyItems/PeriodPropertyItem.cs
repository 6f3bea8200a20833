/*
 * Offers a PeriodType selection property whose choices come from an injected list item factory,
 * while reading and writing the value goes through the getter and setter passed to the base class.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Core;
    using IxneDor.Interfaces.Localization;
    using Charts.Interfaces;
    using Charts.Services.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class PeriodPropertyItem
        : SelectionPropertyItemBase<PeriodType>
    {
        private readonly IListItemFactory _listItemFactory;

        public PeriodPropertyItem(
            ILocalizationRegistry localizationRegistry,
            Func<PeriodType> getter,
            Action<PeriodType> setter,
            string name,
            IListItemFactory listItemFactory)
            : base(localizationRegistry, getter, setter, name)
        {
            // Rejects a null factory at construction so Items can call it without checks.
            if (listItemFactory == null) { throw new ArgumentNullException("listItemFactory"); }

            _listItemFactory = listItemFactory;
        }

        public override IEnumerable<ItemModel<PeriodType>> Items
        {
            get
            {
                // Rebuilds the list on every read: each interval from CreateIntervals becomes an
                // item shown by its FullName and carrying its Period as the value.
                return
                    _listItemFactory.CreateIntervals().Select(i => new ItemModel<PeriodType>(i.FullName, i.Period));
            }
        }
    }
}
