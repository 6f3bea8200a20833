namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the trade margin streamer.
    /// </summary>
    public interface ITradeMarginStreamerLogger : ILogger
    {
    }
}
