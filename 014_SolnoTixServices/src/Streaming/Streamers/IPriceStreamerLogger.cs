namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the price streamer.
    /// </summary>
    public interface IPriceStreamerLogger : ILogger
    {
    }
}
