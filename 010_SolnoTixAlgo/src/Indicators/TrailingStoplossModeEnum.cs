/*
 * Two trailing stop-loss modes; Volatility is zero and so the default.
 */
namespace SolnoTix.Algo.Indicators
{
    public enum TrailingStoplossModeEnum
    {
        Volatility,

        Pips
    }
}
