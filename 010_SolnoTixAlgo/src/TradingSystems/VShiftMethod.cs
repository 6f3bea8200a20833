/*
 * Two shift methods; Percent is zero and so the default.
 */
namespace SolnoTix.Algo.TradingSystems
{
	public enum VShiftMethod
	{
		Percent,
		Pips
	}
}
