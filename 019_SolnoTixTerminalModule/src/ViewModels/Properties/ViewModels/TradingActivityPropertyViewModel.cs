using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    /// <summary>
    /// Trading activity settings page; it takes the auto-scroll option from the activity base.
    /// </summary>
    public class TradingActivityPropertyViewModel : ActivityPropertyViewModel<TradingActivityPropertyAdapterViewModel>
    {
        #region Construction

        public TradingActivityPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        #endregion
    }
}
