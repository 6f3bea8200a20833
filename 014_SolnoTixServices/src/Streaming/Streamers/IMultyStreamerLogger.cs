namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the multy streamer.
    /// </summary>
    public interface IMultyStreamerLogger : ILogger
    {
    }
}
