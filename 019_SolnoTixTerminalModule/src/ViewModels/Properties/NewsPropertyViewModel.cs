using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="CommonGridPropertyViewModel{TClass,TState}"/> for <see cref="NewsPropertyAdapterViewModel"/>.
    /// </summary>
    public class NewsPropertyViewModel : CommonGridPropertyViewModel<NewsPropertyAdapterViewModel>
    {
        /// <inheritdoc />
        public NewsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
