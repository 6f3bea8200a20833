/*
 * Trading-system form of the shared algorithm categorizer. It draws on the repository's
 * TradingSystems and SystemTradingSystems and announces quick-list changes through
 * TradingSystemQuickListChangedEvent. Each type is wrapped in an adapter built with the
 * localization registry.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;

using Prism.Events;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public class TradingSystemQuickListChangedEvent : PubSubEvent<System.EventArgs>
    {
    }

    public class TradingSystemCategorizer
        : AlgorithmCategorizer<ITradingSystemAdapter, TradingSystemQuickListChangedEvent>,
            ITradingSystemCategorizer
    {
        private readonly IChartLocalizationRegistry _localizationRegistry;

        public TradingSystemCategorizer(IAlgorithmRepository repository, 
            IChartLocalizationRegistry localizationRegistry, 
            IEventAggregator aggregator)
            : base(repository.TradingSystems, repository.SystemTradingSystems, aggregator)
        {
            _localizationRegistry = localizationRegistry;
        }

        /// <summary>
        /// Any exception from the adapter constructor is swallowed, so a type that cannot be
        /// adapted yields null instead of an error.
        /// </summary>
        protected override ITradingSystemAdapter CreateAdapter(System.Type type)
        {
            try
            {
                return new SolnoTix.Algo.Core.Adapters.TradingSystemAdapter(type, _localizationRegistry);
            }
            catch (System.Exception)
            {
            }

            return null;
        }
    }
}
