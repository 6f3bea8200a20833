/*
 * Three condition choices; QQE_above_FastAtrTL is zero and so the default.
 */
namespace SolnoTix.Algo.TradingSystems
{
	public enum QuantitativeQualitativeEstimationCondition
	{
		QQE_above_FastAtrTL,
		QQE_above_SlowAtrTL,
		FastAtrTL_above_SlowAtrTL
	}
}
