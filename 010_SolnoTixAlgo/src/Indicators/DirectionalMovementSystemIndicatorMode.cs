/*
 * Chooses ADX or ADXR; ADX is zero and so the default.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    public enum DirectionalMovementSystemIndicatorMode
    {
        ADX,
        ADXR
    }
}
