using System.ComponentModel;

namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Description strings give the names shown to the user.
    /// </summary>
    public enum SmoothingType
    {
        Wilders,

        [Description("Simple Moving Average")]
        SimpleMovingAverage,

        /// <summary>
        /// Other names of Wilders smoothing.
        /// </summary>
        Wilder = Wilders,

        /// <summary>
        /// Other names of the simple average, every bar weighted equally.
        /// </summary>
        Simple = SimpleMovingAverage,

        SMA = SimpleMovingAverage,

        Flat = SimpleMovingAverage
    }
}
