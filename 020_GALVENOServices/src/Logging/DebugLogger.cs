namespace GALVENO.Services.Logging
{
    /// <summary>
    /// Log named Debug; it writes only when the configuration has a logger of that name.
    /// </summary>
    public class DebugLogger : LoggerBase, IDebugLogger
    {
        public DebugLogger()
            : base("Debug")
        {
        }
    }
}
