/*
 * Three exit condition choices; KER_above_UpTrendThreshold is zero and so the default.
 */
namespace SolnoTix.Algo.TradingSystems
{
	public enum ExitConditionType
	{
		KER_above_UpTrendThreshold,
		KER_below_Zero,
		KER_below_DownTrendThreshold
	}
}
