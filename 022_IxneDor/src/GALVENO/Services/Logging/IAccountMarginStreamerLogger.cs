namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the AccountMarginStreamer classes.
    /// </summary>
    public interface IAccountMarginStreamerLogger : INamedLogger
    {
    }
}
