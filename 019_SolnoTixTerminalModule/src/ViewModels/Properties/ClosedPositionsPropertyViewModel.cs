using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="CommonGridPropertyViewModel{TClass,TState}"/> for <see cref="ClosedPositionsPropertyAdapterViewModel"/>.
    /// </summary>
    public class ClosedPositionsPropertyViewModel : CommonGridPropertyViewModel<ClosedPositionsPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public ClosedPositionsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
