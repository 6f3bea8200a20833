namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the QuoteStreamer classes.
    /// </summary>
    public interface IQuoteStreamerLogger : INamedLogger
    {
    }
}
