/*
 * Chooses which PnL processor to build from one flag, through delegates injected at construction.
 * A true flag gives a processor that computes open trade equity from prices; a false flag gives
 * one that takes it from streamed trade margins.
 */
using System;

namespace SolnoTix.Services.Portfolio.Positions {
    /// <summary>
    /// Defines per class creation methods for PnlProcessor, hiding inner complexity
    /// </summary>
    public class PnlProcessorFactory : IPnlProcessorFactory
    {
        private readonly Func<ComputePnlProcessor> _factoryComputePnlProcessor;
        private readonly Func<TradeMarginStreamerPnlProcessor> _factoryTradeMarginStreamerPnlProcessor;

        public PnlProcessorFactory(
            Func<ComputePnlProcessor> factoryComputePnlProcessor,
             Func<TradeMarginStreamerPnlProcessor> factoryTradeMarginStreamerPnlProcessor)
        {
            _factoryComputePnlProcessor = factoryComputePnlProcessor;
            _factoryTradeMarginStreamerPnlProcessor = factoryTradeMarginStreamerPnlProcessor;
        }

        /// <summary>
        /// Each call invokes the matching delegate. The processor it returns subscribes to events
        /// in its constructor and unsubscribes only in Dispose.
        /// </summary>
        public IPnlProcessor CreateProcessor(bool needComputePnl)
        {
            if (!needComputePnl) {
                return _factoryTradeMarginStreamerPnlProcessor();
            }
            else {
                return _factoryComputePnlProcessor();
            }
        }
    }
}
