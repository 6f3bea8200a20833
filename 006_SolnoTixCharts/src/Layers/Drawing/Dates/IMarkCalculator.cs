using System.Collections.Generic;

namespace SolnoTix.Charts.Layers.Drawing.Dates
{
    /// <summary>
    /// Interface of the date mark calculator which calculates date mars that build the x-axis.
    /// </summary>
    public interface IMarkCalculator
    {
        /// <summary>
        /// Calculates date mark that build the x-axis.
        /// </summary>
        /// <returns>A enumerable <see cref="IMark">marks</see> for building x-axis.</returns>
        IEnumerable<IMark> GetMarks();
    }
}
