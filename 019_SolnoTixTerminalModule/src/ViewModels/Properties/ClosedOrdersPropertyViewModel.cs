using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Holds a ClosedOrdersPropertyViewModel which implements the <see cref="CommonGridPropertyViewModel"/>.
    /// </summary>
    public class ClosedOrdersPropertyViewModel : CommonGridPropertyViewModel<ClosedOrdersPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public ClosedOrdersPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
