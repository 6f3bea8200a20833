namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the LightStreamer classes.
    /// </summary>
    public interface ILightStreamerLogger : INamedLogger
    {
    }
}
