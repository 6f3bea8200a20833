/*
 * Activity property adapter for the trading activity list. It passes the trading-activity settings
 * from the property registry to the activity base and supplies the localization key for the title.
 */
using GALVENO.Services.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters
{
    public class TradingActivityPropertyAdapterViewModel : ActivityPropertyAdapterViewModel
    {
        #region Constructors

        public TradingActivityPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.TradingActivity)
        {
        }

        #endregion

        #region Properties

        protected override string KeyTitle
        {
            get { return "TradingActivityProperty_Title"; }
        }

        #endregion
    }
}
