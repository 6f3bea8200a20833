/*
 * Extends the MACD system with two settable trigger series, labelled MACD long trend and short
 * trend, and adds no calculation.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class MACDTrendSystemBase : MACDSystemBase
    {
        [Trigger("MACD Long Trend")]
        public ITriggerDataSeries MacdLongTrend { get; set; }

        [Trigger("MACD Short Trend")]
        public ITriggerDataSeries MacdShortTrend { get; set; }
    }
}
