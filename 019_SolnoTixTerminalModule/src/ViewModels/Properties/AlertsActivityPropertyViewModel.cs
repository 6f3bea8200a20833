using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="ActivityPropertyViewModel{TClass}"/> for <see cref="AlertsActivityPropertyAdapterViewModel"/>
    /// </summary>
    public class AlertsActivityPropertyViewModel : ActivityPropertyViewModel<AlertsActivityPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public AlertsActivityPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
