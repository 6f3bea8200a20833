/*
 * Dialog view model for adding a trading system: it uses the same algorithm-selection base as the
 * indicator dialog, typed to trading-system adapters and fed by the trading-system categorizer,
 * with its own title key and dialog view type.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class AddTradingSystemViewModel : SelectAlgorithmViewModel<ITradingSystemAdapter>
    {
        internal const string TitleKey = "AddTradingSystem_Title";
        protected override string KeyTitle => TitleKey;
        public override ViewType ViewType => DialogViews.AddTradingSystem;

        public AddTradingSystemViewModel(ITradingSystemCategorizer repository, ILocalizationRegistry registry, IEventAggregator aggregator)
            : base(repository, registry, aggregator, "TradingSystem")
        {

        }
    }
}
