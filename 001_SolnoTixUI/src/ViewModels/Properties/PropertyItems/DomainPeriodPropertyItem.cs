/*
 * A selection item for PeriodType whose choices come from the list item factory for a fixed base
 * period. Items calls CreateDomainPeriods on every read, so the list is never cached. The
 * constructor rejects a null factory up front, so that later call cannot fail on a null reference.
 */
using System;
using System.Collections.Generic;
using IxneDor.Core;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class DomainPeriodPropertyItem : SelectionPropertyItemBase<PeriodType>
    {
        private readonly IListItemFactory _listItemFactory;
        private readonly PeriodType _basePeriod;


        public override IEnumerable<ItemModel<PeriodType>> Items
        {
            get { return _listItemFactory.CreateDomainPeriods(_basePeriod); }
        }

        public DomainPeriodPropertyItem(Func<PeriodType> getter, Action<PeriodType> setter, string name, IListItemFactory listItemFactory,
            PeriodType basePeriod)
            : base(getter, setter, name)
        {
            if (listItemFactory == null) throw new ArgumentNullException("listItemFactory");
            _listItemFactory = listItemFactory;
            _basePeriod = basePeriod;
        }
    }
}
