namespace GALVENO.Services.Logging
{
    using System.Diagnostics;

    using IxneDor.Logging;

    /// <summary>
    /// Writes WPF's data binding warnings and errors to the application log.
    /// </summary>
    public class DataBindingLoggingBehavior : IBehavior
    {
        public DataBindingLoggingBehavior(ILogger logger)
        {
            PresentationTraceSources.Refresh();
            PresentationTraceSources.DataBindingSource.Listeners.Add(new LoggerTraceListener(logger));
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Warning;
        }

        private sealed class LoggerTraceListener : TraceListener
        {
            private readonly ILogger _logger;
            private readonly System.Text.StringBuilder _pending = new System.Text.StringBuilder();

            public LoggerTraceListener(ILogger logger)
            {
                this._logger = logger;
            }

            /// <summary>
            /// WPF writes the entry's source and id first; they are kept for the line.
            /// </summary>
            public override void Write(string message)
            {
                this._pending.Append(message);
            }

            public override void WriteLine(string message)
            {
                this._logger.Warning(this._pending.Append(message).ToString());
                this._pending.Clear();
            }
        }
    }
}
