using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Properties;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="CommonGridPropertyViewModel{TClass,TState}"/> for <see cref="AccountDetailsPropertyAdapterViewModel"/>.
    /// </summary>
    public class AccountDetailsPropertyViewModel : CommonGridPropertyViewModel<AccountDetailsPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public AccountDetailsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
