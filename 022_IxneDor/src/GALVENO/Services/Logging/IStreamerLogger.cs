namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the Streamer classes.
    /// </summary>
    public interface IStreamerLogger : INamedLogger
    {
    }
}
