/*
 * Grid property model for the price report adapter that adds nothing to the common grid settings;
 * all state handling comes from the base class.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class PriceReportPropertyViewModel : CommonGridPropertyViewModel<PriceReportPropertyAdapterViewModel>
    {
        public PriceReportPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
