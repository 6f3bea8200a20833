namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the objects which hold reference to the chart frame
    /// </summary>
    public interface IFrameHolder
    {
        /// <summary>
        /// Gets the frame.
        /// </summary>
        /// <value>
        /// The frame.
        /// </value>
        IFrame Frame { get; }
    }
}
