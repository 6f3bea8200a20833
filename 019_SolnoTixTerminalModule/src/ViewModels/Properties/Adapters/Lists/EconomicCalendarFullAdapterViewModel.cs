/*
 * Grid property adapter for the full economic calendar. It binds the
 * EconomicCalendarFullProperties registry section, which is separate from the compact calendar's
 * section, under its own title key.
 */
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using GALVENO.UI.Services;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class EconomicCalendarFullAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        protected override string KeyTitle
        {
            get { return "EconomicCalendar_FullCalendar"; }
        }

        /// <summary>
        /// The registry is dereferenced in the base call, so a null registry fails before any
        /// adapter state exists.
        /// </summary>
        public EconomicCalendarFullAdapterViewModel(ILocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry) : base(localizationRegistry, propertyRegistry.Properties.EconomicCalendarFullProperties)
        {
        }
    }
}
