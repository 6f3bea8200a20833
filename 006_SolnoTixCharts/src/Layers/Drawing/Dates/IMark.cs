using System;

namespace SolnoTix.Charts.Layers.Drawing.Dates
{
    /// <summary>
    /// Represents the x-axis mark with date.
    /// </summary>
    public interface IMark
    {
        /// <summary>
        /// Gets the x-coordinate of the mark.
        /// </summary>
        double X
        {
            // Position in chart pixels, used to place the mark's label on the date ruler.
            get;
        }

        /// <summary>
        /// Gets the date of the mark.
        /// </summary>
        DateTime Date
        {
            get;
        }

        /// <summary>
        /// Gets the value indicating whether the mark is major.
        /// </summary>
        bool IsMajor
        {
            // Major marks mark a larger time unit and are drawn more prominently than minor ones.
            get;
        }
    }
}
