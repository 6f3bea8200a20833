/*
 * Selects which line the directional movement system produces, ADX or ADXR.
 */
namespace SolnoTix.Algo.Data.Indicators
{
    public enum DirectionalMovementSystemIndicatorMode
    {
        ADX = 0,
        ADXR = 1
    }
}
