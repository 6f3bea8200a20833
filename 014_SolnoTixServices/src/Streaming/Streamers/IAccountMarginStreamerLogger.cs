namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the account margin streamer.
    /// </summary>
    public interface IAccountMarginStreamerLogger : ILogger
    {
    }
}
