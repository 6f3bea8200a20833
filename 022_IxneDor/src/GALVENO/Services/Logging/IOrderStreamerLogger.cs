namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the OrderStreamer classes.
    /// </summary>
    public interface IOrderStreamerLogger : INamedLogger
    {
    }
}
