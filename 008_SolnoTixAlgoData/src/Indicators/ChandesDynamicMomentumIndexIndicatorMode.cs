/*
 * Selects whether the dynamic momentum computation outputs the index itself or its dynamic period
 * length.
 */
namespace SolnoTix.Algo.Data.Indicators
{
    public enum ChandesDynamicMomentumIndexIndicatorMode
    {
        DynamicMomentumIndex = 0,
        DynamicPeriodsLength = 1
    }
}
