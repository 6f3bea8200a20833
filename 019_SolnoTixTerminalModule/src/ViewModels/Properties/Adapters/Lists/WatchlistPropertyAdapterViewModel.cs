/*
 * Property page for the watchlist grid. It gets the price arrow and price highlight switches from
 * the markets grid base, and binds them and the common grid items to the registry's Watchlist
 * settings.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class WatchlistPropertyAdapterViewModel : MarketsGridPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "WatchlistProperty_Title";

        #endregion

        #region Constructors

        public WatchlistPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.Watchlist)
        {
        }

        #endregion
    }
}
