/*
 * Specializes the generic algo quick-list view model for trading-system adapters, supplying a
 * fixed title key string and the trading-systems quick-list dialog view type, and hands its
 * injected services to the base class.
 */
using GALVENO.UI.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.ViewModels;
using IxneDor.Interfaces.Localization;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    internal class TradingSystemsQuickListViewModel : AlgoQuickListViewModel<ITradingSystemAdapter>
    {
        protected override string KeyTitle
        {
            get
            {
                return "TradingSystems_QuickList";
            }
        }

        public override ViewType ViewType
        {
            get
            {
                return DialogViews.TradingSystemsQuickList;
            }
        }

        /// <summary>
        /// The categorizer arrives second but is passed to the base last, after the event
        /// aggregator, to match the base constructor's parameter order.
        /// </summary>
        public TradingSystemsQuickListViewModel(ILocalizationRegistry localizationRegistry, ITradingSystemCategorizer repository, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator, repository)
        {
        }
    }
}
