/*
 * Selects whether a trailing stop-loss distance is volatility-based or set in pips.
 */
namespace SolnoTix.Algo.Data.Indicators
{
    public enum TrailingStoplossModeEnum
    {
        Volatility = 0,
        Pips = 1
    }
}
