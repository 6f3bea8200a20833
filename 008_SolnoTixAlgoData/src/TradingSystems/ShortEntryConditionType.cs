/*
 * Lists short-entry conditions comparing RSI with its fast and slow moving averages; the
 * Description attributes hold underscore-style display names.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public enum ShortEntryConditionType
    {
        [Description("RSI_below_FastRSIMA")]
        RSIBelowFastRSIMA = 0,
        [Description("RSI_below_SlowRSIMA")]
        RSIBelowSlowRSIMA = 1,
        [Description("FastRSIMA_below_SlowRSIMA")]
        FastRSIMABelowSlowRSIMA = 2
    }
}
