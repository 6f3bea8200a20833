/*
 * Lists long-entry conditions comparing RSI with its fast and slow moving averages; the
 * Description attributes hold underscore-style display names.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public enum LongEntryConditionType
    {
        [Description("RSI_above_FastRSIMA")]
        RSIAboveFastRSIMA = 0,
        [Description("RSI_above_SlowRSIMA")]
        RSIAboveSlowRSIMA = 1,
        [Description("Fast_RSIMA_above_SlowRSIMA")]
        FastRSIMAAboveSlowRSIMA = 2
    }
}
