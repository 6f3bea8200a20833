/*
 * Extends the algorithm adapter with the trading-system side: triggers, graphics, highlights,
 * trades, trends and alerts, each collected from the properties that carry the matching attribute.
 * Both public constructors funnel into the private one. It runs the base constructor first and
 * then builds the six arrays from the same type and instance, so a type-only adapter has null
 * series in all of them. AutoTradeEnabled, Amount and Alerts stay settable afterwards.
 */
using System;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    public class TradingSystemAdapter : AlgorithmAdapter, ITradingSystemAdapter
    {
        /// <summary>
        /// Plain settable state, not read from attributes.
        /// </summary>
        public bool AutoTradeEnabled { get; set; }

        public decimal Amount { get; set; }

        public ITrigger[] Triggers { get; private set; }

        public IGraphics[] Graphics { get; private set; }

        public IHighlight[] Highlights { get; private set; }

        public ITrading[] Trades { get; private set; }

        /// <summary>
        /// The same trading signals as Trades, under the name the chart side reads.
        /// </summary>
        public ITrading[] Tradings { get { return Trades; } }

        public ITrend[] Trends { get; private set; }

        public IAlert[] Alerts { get; set; }

        /// <summary>
        /// Type-only path: gets a new random id and no instance.
        /// </summary>
        public TradingSystemAdapter(Type type, IChartLocalizationRegistry localizationRegistry)
            : this(Guid.NewGuid(), type, null, localizationRegistry)
        {
        }

        /// <summary>
        /// Instance path: the instance's runtime type supplies the attributes, and the given id is
        /// kept.
        /// </summary>
        public TradingSystemAdapter(Guid id, IAlgorithm tradingSystem, IChartLocalizationRegistry localizationRegistry)
            : this(id, tradingSystem.GetType(), tradingSystem, localizationRegistry)
        {
        }

        private TradingSystemAdapter(Guid id, Type type, IAlgorithm tradingSystem, IChartLocalizationRegistry localizationRegistry)
            : base(type, id, tradingSystem, localizationRegistry)
        {
            Triggers = type.GetPropertyObject<TriggerAttribute, ITrigger>(item => new TriggerAdapter(tradingSystem, item));
            Graphics = type.GetPropertyObject<GraphicsAttribute, IGraphics>(item => new GraphicsAdapter(tradingSystem, item));
            Highlights = type.GetPropertyObject<HighlightAttribute, IHighlight>(item => new HighlightAdapter(tradingSystem, item));
            Trades = type.GetPropertyObject<TradingAttribute, ITrading>(item => new TradingAdapter(tradingSystem, item));
            Trends = type.GetPropertyObject<TrendAttribute, ITrend>(item => new TrendAdapter(tradingSystem, item));
            Alerts = type.GetPropertyObject<AlertAttribute, IAlert>(item => new AlertAdapter(tradingSystem, item));
        }
    }
}
