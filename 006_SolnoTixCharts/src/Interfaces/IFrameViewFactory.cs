using SolnoTix.Charts.Views;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the factories which create the views of the chart frames
    /// </summary>
    internal interface IFrameViewFactory
    {
        /// <summary>
        /// Creates the view for the specified frame.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <returns></returns>
        FrameView Create(IFrame frame);
    }
}
