/*
 * Implements ITradingUtility by reporting zero sell positions and zero buy positions on every
 * call.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System.Diagnostics.CodeAnalysis;
    using SolnoTix.Algo.Interfaces;

    [ExcludeFromCodeCoverage]
    public class NullTradingUtility : ITradingUtility
    {
        public int GetSellPositionCount()
        {
            return 0;
        }

        public int GetBuyPositionCount()
        {
            return 0;
        }
    }
}
