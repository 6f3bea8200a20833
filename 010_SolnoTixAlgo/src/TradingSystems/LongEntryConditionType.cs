/*
 * Three long entry choices, each carrying its underscore-separated name as Description display
 * text.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.TradingSystems
{
	public enum LongEntryConditionType
	{
		[Description("RSI_above_FastRSIMA")]
		RSIAboveFastRSIMA,
		[Description("RSI_above_SlowRSIMA")]
		RSIAboveSlowRSIMA,
		[Description("Fast_RSIMA_above_SlowRSIMA")]
		FastRSIMAAboveSlowRSIMA
	}
}
