namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the order streamer.
    /// </summary>
    public interface IOrderStreamerLogger : ILogger
    {
    }
}
