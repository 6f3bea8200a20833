namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the Lightstreamer client library.
    /// </summary>
    public interface ILightStreamerLogger : ILogger
    {
    }
}
