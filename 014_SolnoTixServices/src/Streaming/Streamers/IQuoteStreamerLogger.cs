namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the quote streamer.
    /// </summary>
    public interface IQuoteStreamerLogger : ILogger
    {
    }
}
