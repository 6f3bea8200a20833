/*
 * Applies the shared grid property behaviour to EconomicCalendarAdapterViewModel items and adds no
 * members of its own.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class EconomicCalendarPropertyViewModel : CommonGridPropertyViewModel<EconomicCalendarAdapterViewModel>
    {
        /// <summary>
        /// Passes all three services unchanged to the base class and sets up nothing else.
        /// </summary>
        public EconomicCalendarPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }
    }
}
