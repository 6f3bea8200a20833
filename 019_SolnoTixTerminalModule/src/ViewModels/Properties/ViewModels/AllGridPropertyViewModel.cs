/*
 * Grid property view model whose adapter type is AllGridPropertyAdapterViewModel. It adds no
 * behavior and passes the interaction, grid setting and event aggregator services to
 * CommonGridPropertyViewModel.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class AllGridPropertyViewModel: CommonGridPropertyViewModel<AllGridPropertyAdapterViewModel>
    {
        public AllGridPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
