/*
 * Property page for the trading activity list. It inherits the auto-scroll switch and common grid
 * items from the activity base, and binds the registry's TradingActivity settings and its title
 * key.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class TradingActivityPropertyAdapterViewModel : ActivityPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "TradingActivityProperty_Title";

        #endregion

        #region Constructors

        public TradingActivityPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, propertyRegistry.Properties.TradingActivity)
        {
        }

        #endregion
    }
}
