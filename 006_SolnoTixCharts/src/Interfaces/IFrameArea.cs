using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the frame area size calculations
    /// </summary>
    public interface IFrameArea
    {
        /// <summary>
        /// Gets the size of the frame.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <returns></returns>
        Size GetFrameSize(IFrame frame);

        /// <summary>
        /// Gets the size of the ruler.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <returns></returns>
        Size GetRulerSize(IFrame frame);
    }
}
