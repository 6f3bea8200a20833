/*
 * Trading-system counterpart of the indicator categorizer. The AlgorithmCategorizerEx base
 * receives the repository's trading-system and system trading-system collections together with the
 * info provider, the session and the event aggregator, and is typed to
 * TradingSystemQuickListChangedEvent. CreateAdapter wraps a type in a TradingSystemAdapter that
 * carries the localization registry.
 */
using System;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Algo
{
    internal class TerminalTradingSystemCategorizer : AlgorithmCategorizerEx<ITradingSystemAdapter, TradingSystemQuickListChangedEvent>, ITradingSystemCategorizer
    {
        private readonly IChartLocalizationRegistry _localizationRegistry;

        public TerminalTradingSystemCategorizer(
            IAlgorithmRepository repository,
            ITradingSystemInfoProvider infoProvider,
            ISession session,
            IChartLocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(repository.TradingSystems, repository.SystemTradingSystems, infoProvider, session, eventAggregator)
        {
            _localizationRegistry = localizationRegistry;
        }

        protected override ITradingSystemAdapter CreateAdapter(Type type)
        {
            // Any exception from building the adapter becomes a null result instead of reaching
            // the caller.
            try
            {
                return new TradingSystemAdapter(type, _localizationRegistry);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
