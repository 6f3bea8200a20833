/*
 * Property page for trading system alerts activity, built on the activity base with its
 * auto-scroll switch. It binds the registry's TradingSystemAlertsActivities entry and uses a title
 * key without the "Property" part.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class TradingSystemAlertsActivityPropertyAdapterViewModel : ActivityPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "TradingSystemAlertsActivity_Title";

        #endregion

        #region Constructors

        public TradingSystemAlertsActivityPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, propertyRegistry.Properties.TradingSystemAlertsActivities)
        {
        }

        #endregion
    }
}
