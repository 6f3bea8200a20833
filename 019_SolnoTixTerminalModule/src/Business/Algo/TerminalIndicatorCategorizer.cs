/*
 * Builds the terminal's indicator categorizer. The constructor passes the repository's indicator
 * and system indicator collections, the info provider, the session and the event aggregator to the
 * AlgorithmCategorizerEx base, which is typed to IndicatorQuickListChangedEvent. The only
 * override, CreateAdapter, wraps a type in an IndicatorAdapter that carries the chart localization
 * registry, which is why the registry is kept as a field.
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
    internal class TerminalIndicatorCategorizer : AlgorithmCategorizerEx<IIndicatorAdapter, IndicatorQuickListChangedEvent>, IIndicatorCategorizer
    {
        private readonly IChartLocalizationRegistry _localizationRegistry;

        public TerminalIndicatorCategorizer(
            IAlgorithmRepository repository,
            IIndicatorInfoProvider infoProvider,
            ISession session,
            IChartLocalizationRegistry localizationRegistry,
            IEventAggregator aggregator)
            : base(repository.Indicators, repository.SystemIndicators, infoProvider, session, aggregator)
        {
            _localizationRegistry = localizationRegistry;
        }

        protected override IIndicatorAdapter CreateAdapter(Type type)
        {
            return new IndicatorAdapter(type, _localizationRegistry);
        }
    }
}
