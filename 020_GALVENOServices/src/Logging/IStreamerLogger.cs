namespace GALVENO.Services.Logging
{
    using IxneDor.Logging;

    /// <summary>
    /// The log shared by every streamer.
    /// </summary>
    public interface IStreamerLogger : ILogger
    {
    }
}
