namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the PriceStreamer classes.
    /// </summary>
    public interface IPriceStreamerLogger : INamedLogger
    {
    }
}
