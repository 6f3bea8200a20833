/*
 * A terminal add-trading-system view model that adds nothing of its own; its constructor passes
 * the categorizer, localization registry and event aggregator to the base.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.ViewModels.Indicators;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    internal class TerminalAddTradingSystemViewModel : AddTradingSystemViewModel
    {
        public TerminalAddTradingSystemViewModel(ITradingSystemCategorizer repository, ILocalizationRegistry registry, IEventAggregator aggregator)
            : base(repository, registry, aggregator)
        {
        }
    }
}
