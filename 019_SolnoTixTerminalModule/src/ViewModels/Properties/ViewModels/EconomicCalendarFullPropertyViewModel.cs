/*
 * Property window view model for the full economic calendar grid. It fixes the adapter type to the
 * full calendar adapter and forwards interaction, grid setting and event services to the common
 * base unchanged.
 */
using System.Windows;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class EconomicCalendarFullPropertyViewModel : CommonGridPropertyViewModel<EconomicCalendarFullAdapterViewModel>
    {
        public EconomicCalendarFullPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator) : base(interactionService, gridSettingService, eventAggregator)
        {}
    }
}
