namespace GALVENO.Services.Logging
{
    /// <summary>
    /// A logger that writes nothing, for code that runs without logging.
    /// </summary>
    public class NullLogger : LoggerBase
    {
    }
}
