/*
 * Indicator form of the algorithm categorizer: the repository supplies the user and system
 * indicator types, each type is wrapped in an IndicatorAdapter with the localization registry, and
 * quick-list changes go out as IndicatorQuickListChangedEvent.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using SolnoTix.Charts.Services.CodeRepository;
    using SolnoTix.Charts.Services.Indicators.Interfaces;
    using SolnoTix.Algo.Core.Adapters;
    using SolnoTix.Algo.Core.Interfaces;
    using Prism.Events;

    public class IndicatorCategorizer : AlgorithmCategorizer<IIndicatorAdapter, IndicatorQuickListChangedEvent>, IIndicatorCategorizer
    {
        private readonly IChartLocalizationRegistry _localizationRegistry;

        public IndicatorCategorizer(
            IAlgorithmRepository repository,
            IChartLocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(repository.Indicators, repository.SystemIndicators, eventAggregator)
        {
            _localizationRegistry = localizationRegistry;
        }

        /// <summary>
        /// A new expression never yields null, so the base class's null filter drops no indicator
        /// type here.
        /// </summary>
        protected override IIndicatorAdapter CreateAdapter(Type type)
        {
            return new IndicatorAdapter(type, _localizationRegistry);
        }
    }
}
