/*
 * Grid property adapter for the economic calendar list. It pairs the list's title key with the
 * EconomicCalendarProperties section of the property registry, which the base class edits.
 */
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using GALVENO.UI.Services;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class EconomicCalendarAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        protected override string KeyTitle
        {
            get { return "MainMenu_ResearchAndIdeas_EconomicCalendar"; }
        }

        /// <summary>
        /// The registry must not be null, because its Properties section is read while calling the
        /// base constructor.
        /// </summary>
        public EconomicCalendarAdapterViewModel(ILocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry) : base(localizationRegistry, propertyRegistry.Properties.EconomicCalendarProperties)
        {
        }
    }
}
