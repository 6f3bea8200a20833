/*
 * Two signal-generation choices with display text; AlertForAllSignals is zero and so the default.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.TradingSystems
{
	public enum AlertMethod
	{
		[Description("Alert for all signals")]
		AlertForAllSignals,
		[Description("Always in the market")]
		AlwaysInTheMarket,
	}
}
