/*
 * Three short entry choices, each carrying its underscore-separated name as Description display
 * text.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.TradingSystems
{
	public enum ShortEntryConditionType
	{
		[Description("RSI_below_FastRSIMA")]
		RSIBelowFastRSIMA,
		[Description("RSI_below_SlowRSIMA")]
		RSIBelowSlowRSIMA,
		[Description("FastRSIMA_below_SlowRSIMA")]
		FastRSIMABelowSlowRSIMA
	}
}
