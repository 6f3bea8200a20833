/*
 * Watchlist grid property model that inherits the price arrow and highlight flags and all state
 * handling from the markets grid model, fixing only the adapter type.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class WatchlistPropertyViewModel : MarketsGridPropertyViewModel<WatchlistPropertyAdapterViewModel>
    {
        #region Construction

        public WatchlistPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator) 
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        #endregion
    }
}
