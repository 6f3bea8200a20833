/*
 * Grid property adapter for price alerts. It passes the price-alerts settings from the property
 * registry to the common grid base and supplies the localization key for its title.
 */
using GALVENO.Services.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters
{
    public class PriceAlertsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constructors

        public PriceAlertsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.PriceAlerts)
        {
        }

        #endregion

        #region Properties

        protected override string KeyTitle
        {
            get { return "PriceAlertsProperty_Title"; }
        }

        #endregion
    }
}
