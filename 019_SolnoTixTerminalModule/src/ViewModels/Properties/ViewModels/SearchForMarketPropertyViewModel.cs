/*
 * Property model for the market search grid that reuses the markets grid settings, arrow and
 * highlight flags included, bound to its own adapter type.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class SearchForMarketPropertyViewModel : MarketsGridPropertyViewModel<SearchForMarketPropertyAdapterViewModel>
    {
        public SearchForMarketPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator) 
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
