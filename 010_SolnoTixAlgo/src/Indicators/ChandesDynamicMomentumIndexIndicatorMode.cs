/*
 * Two mode choices; DynamicMomentumIndex is zero and so the default value.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    public enum ChandesDynamicMomentumIndexIndicatorMode
    {
        DynamicMomentumIndex,
        DynamicPeriodsLength
    }
}
