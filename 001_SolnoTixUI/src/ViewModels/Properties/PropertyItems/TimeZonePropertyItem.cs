/*
 * A selection property offering the operating system's time zones as choices, reading and writing
 * the chosen zone Id through the given getter and setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    public class TimeZonePropertyItem : SelectionPropertyItemBase<String>
    {
        /// <summary>
        /// Builds a new list on every read: each entry shows the zone's DisplayName and stores its
        /// Id, in the order GetSystemTimeZones returns.
        /// </summary>
        public override IEnumerable<ItemModel<String>> Items
        {
            get
            {
                return TimeZoneInfo.GetSystemTimeZones().Select(z => new ItemModel<String>(z.DisplayName, z.Id)).ToList();
            }
        }
        
        public TimeZonePropertyItem(ILocalizationRegistry localizationRegistry, Func<string> getter, Action<string> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {

        }
    }
}
