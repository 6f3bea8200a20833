using System.ComponentModel;

namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Determines the type of moving average that will be calculated.
    /// </summary>
    public enum MovingAverageType
    {
        /// <summary>
        /// The type of moving average that just a simple average. Similar to an SMA.
        /// </summary>
        Simple,

        /// <summary>
        /// The type of moving average that the result is obtained by multiplying each quantity in the data set by a factor .
        /// The products that result are then summed up, and this new sum is then divided by the sum of the factors.
        /// </summary>
        Weighted,

        /// <summary>
        /// The type of moving average that a weighted moving average, but with the weights added in exponential order.
        /// </summary>
        Exponential,

        /// <summary>
        /// The Description text is the display name; the other members show their plain names.
        /// </summary>
        [Description("Sine Weighted")]
        SineWeighted,

        /// <summary>
        /// The type of moving average that a simple moving average of a simple moving average.
        /// </summary>
        Triangular,

        /// <summary>
        /// Members are read by position, so new ones go at the end.
        /// </summary>
        EndPoint
    }
}
