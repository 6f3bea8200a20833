using System;
using IxneDor.Logging;

namespace GALVENO.Services.Logging
{
    /// <summary>
    /// A logger that writes nothing, for use where no log is configured.
    /// </summary>
    public class NullLogger : INamedLogger
    {
        /// <inheritdoc />
        public bool IsDebugEnabled => false;

        /// <inheritdoc />
        public void Trace(string format, params object[] args) { }

        /// <inheritdoc />
        public void Debug(string format, params object[] args) { }

        /// <inheritdoc />
        public void Debug(string message, Exception exception) { }

        /// <inheritdoc />
        public void Info(string format, params object[] args) { }

        /// <inheritdoc />
        public void Info(string message, Exception exception) { }

        /// <inheritdoc />
        public void Warning(string format, params object[] args) { }

        /// <inheritdoc />
        public void Warning(string message, Exception exception) { }

        /// <inheritdoc />
        public void Warning(Exception exception) { }

        /// <inheritdoc />
        public void Error(string format, params object[] args) { }

        /// <inheritdoc />
        public void Error(string message, Exception exception) { }

        /// <inheritdoc />
        public void Error(Exception exception) { }

        /// <inheritdoc />
        public void SafeInvoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
                // Nothing is logged by this logger.
            }
        }
    }
}
