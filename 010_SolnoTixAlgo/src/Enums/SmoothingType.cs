/*
 * Two smoothing choices; only SimpleMovingAverage carries a Description attribute.
 */
using System.ComponentModel;

namespace SolnoTix.Algo.Enums
{
    public enum SmoothingType
    {
        Wilders,

        [Description("Simple Moving Average")]
        SimpleMovingAverage
    }
}
