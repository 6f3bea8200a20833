using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the services which provides management of the chart frames
    /// </summary>
    public interface IFrameService
    {
        /// <summary>
        /// Gets the default.
        /// </summary>
        /// <returns></returns>
        IFrame GetDefault();

        /// <summary>
        /// Initializes the specified frames.
        /// </summary>
        /// <param name="frames">The frames.</param>
        void Init(IFrameCollection frames);
    }
}
