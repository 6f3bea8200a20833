using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="CommonGridPropertyViewModel{TClass,TState}"/> for <see cref="PriceAlertsPropertyAdapterViewModel"/>.
    /// </summary>
    public class PriceAlertsPropertyViewModel : CommonGridPropertyViewModel<PriceAlertsPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public PriceAlertsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
