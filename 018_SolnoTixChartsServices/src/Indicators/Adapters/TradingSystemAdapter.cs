/*
 * Wraps an algorithm type, and optionally a live instance of it, as a trading-system adapter that
 * adds auto-trade settings and six arrays of signal adapters to what the AlgorithmAdapter base
 * provides. Both public constructors funnel into the private one, which first lets the base set up
 * the common metadata and then fills each array by calling TypeHelper.GetPropertyObject with an
 * attribute type, public instance binding flags and a lambda. Each lambda wraps every item it is
 * handed in the matching adapter, bound to the same tradingSystem instance.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Localization;
using System;
using System.Reflection;
using IxneDor.Helpers;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class TradingSystemAdapter : AlgorithmAdapter, ITradingSystemAdapter
    {
        /// <summary>
        /// Describes a type with no instance: a fresh id is generated and tradingSystem is null, so
        /// every signal adapter built here is bound to null.
        /// </summary>
        public TradingSystemAdapter(Type type, IChartLocalizationRegistry localizationRegistry)
            : this(Guid.NewGuid(), type, null, localizationRegistry)
        {
        }

        /// <summary>
        /// Keeps the caller's id and takes the type from the instance itself, so adapters read
        /// values from this live algorithm.
        /// </summary>
        public TradingSystemAdapter(Guid id, IAlgorithm tradingSystem, IChartLocalizationRegistry localizationRegistry)
            : this(id, tradingSystem.GetType(), tradingSystem, localizationRegistry)
        {
        }

        /// <summary>
        /// The base constructor runs before the arrays are filled, and all six arrays are built
        /// from the same type and instance.
        /// </summary>
        private TradingSystemAdapter(Guid id, Type type, IAlgorithm tradingSystem, IChartLocalizationRegistry localizationRegistry)
            : base(type, id, tradingSystem, localizationRegistry)
        {
            Triggers = TypeHelper.GetPropertyObject<TriggerAttribute, ITrigger>(type,
                item => new TriggerAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);

            Graphics = TypeHelper.GetPropertyObject<GraphicsAttribute, IGraphics>(type,
                item => new GraphicsAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);

            Highlights = TypeHelper.GetPropertyObject<HighlightAttribute, IHighlight>(type,
                item => new HighlightAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);

            Tradings = TypeHelper.GetPropertyObject<TradingAttribute, ITrading>(type,
                item => new TradingAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);

            Trends = TypeHelper.GetPropertyObject<TrendAttribute, ITrend>(type,
                item => new TrendAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);
            
            Alerts = TypeHelper.GetPropertyObject<AlertAttribute, IAlert>(type,
                item => new AlertAdapter(tradingSystem, item),
                BindingFlags.Instance | BindingFlags.Public);
        }

        public bool AutoTradeEnabled { get; set; }

        public decimal Amount { get; set; }

        public ITrigger[] Triggers { get; private set; }

        public IGraphics[] Graphics { get; private set; }

        public IHighlight[] Highlights { get; private set; }

        public ITrading[] Tradings { get; private set; }

        public ITrend[] Trends { get; private set; }

        /// <summary>
        /// Unlike the other five arrays, Alerts has a public setter, so callers can replace it
        /// after construction.
        /// </summary>
        public IAlert[] Alerts { get; set; }
    }
}
