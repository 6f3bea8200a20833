/*
 * Specializes the common grid property view model for advisor account details by fixing its
 * adapter type to AdvisorAccountDetailsPropertyAdapterViewModel. The constructor only forwards the
 * interaction, grid setting and event services.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class AdvisorAccountDetailsPropertyViewModel : CommonGridPropertyViewModel<AdvisorAccountDetailsPropertyAdapterViewModel>
    {
        public AdvisorAccountDetailsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator) : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
