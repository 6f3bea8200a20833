namespace GALVENO.Services.Logging
{
    /// <summary>
    /// Log named Dispatcher; it writes only when the configuration has a logger of that name.
    /// </summary>
    public class DispatcherLogger : LoggerBase, IDispatcherLogger
    {
        public DispatcherLogger()
            : base("Dispatcher")
        {
        }
    }
}
