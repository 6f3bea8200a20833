using System;
using System.Globalization;
using IxneDor.Logging;
using log4net;
using log4net.Core;

namespace GALVENO.Services.Logging
{
    /// <summary>
    /// A logger that writes through the log4net logger of the given name, so the log configuration
    /// can route each name to its own appender.
    /// </summary>
    public class LoggerBase : INamedLogger
    {
        /// <summary>
        /// The warning level of log4net.
        /// </summary>
        protected static readonly Level LevelWarn = Level.Warn;

        /// <summary>
        /// The type given to log4net as the caller's boundary, so locations point at the code that logs.
        /// </summary>
        private static readonly Type DeclaringType = typeof(LoggerBase);

        /// <summary>
        /// Initializes a new instance writing to the log4net logger of the name.
        /// </summary>
        public LoggerBase(string name)
        {
            this.Name = name;
            this.Logger = LogManager.GetLogger(name).Logger;
        }

        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the log4net logger written to.
        /// </summary>
        protected log4net.Core.ILogger Logger { get; }

        /// <inheritdoc />
        public bool IsDebugEnabled => this.Logger.IsEnabledFor(Level.Debug);

        /// <summary>
        /// Gets whether warnings are written.
        /// </summary>
        protected bool IsWarnEnabled => this.Logger.IsEnabledFor(Level.Warn);

        /// <summary>
        /// Gets whether errors are written.
        /// </summary>
        protected bool IsErrorEnabled => this.Logger.IsEnabledFor(Level.Error);

        /// <summary>
        /// Gets whether fatal errors are written.
        /// </summary>
        protected bool IsFatalEnabled => this.Logger.IsEnabledFor(Level.Fatal);

        /// <inheritdoc />
        public void Trace(string format, params object[] args) => this.Write(Level.Trace, format, args);

        /// <inheritdoc />
        public void Debug(string format, params object[] args) => this.Write(Level.Debug, format, args);

        /// <inheritdoc />
        public void Debug(string message, Exception exception) => this.Logger.Log(DeclaringType, Level.Debug, message, exception);

        /// <inheritdoc />
        public void Info(string format, params object[] args) => this.Write(Level.Info, format, args);

        /// <inheritdoc />
        public void Info(string message, Exception exception) => this.Logger.Log(DeclaringType, Level.Info, message, exception);

        /// <inheritdoc />
        public void Warning(string format, params object[] args) => this.Write(Level.Warn, format, args);

        /// <inheritdoc />
        public void Warning(string message, Exception exception) => this.Logger.Log(DeclaringType, Level.Warn, message, exception);

        /// <inheritdoc />
        public void Warning(Exception exception) => this.Logger.Log(DeclaringType, Level.Warn, exception?.Message, exception);

        /// <inheritdoc />
        public void Error(string format, params object[] args) => this.Write(Level.Error, format, args);

        /// <inheritdoc />
        public void Error(string message, Exception exception) => this.Logger.Log(DeclaringType, Level.Error, message, exception);

        /// <inheritdoc />
        public void Error(Exception exception) => this.Logger.Log(DeclaringType, Level.Error, exception?.Message, exception);

        /// <summary>
        /// Writes a warning with an exception.
        /// </summary>
        protected void Warn(string message, Exception exception) => this.Warning(message, exception);

        /// <inheritdoc />
        public void SafeInvoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                this.Error(ex);
            }
        }

        /// <summary>
        /// Writes the message at the level; the format is filled only when the level is enabled,
        /// and a message without arguments is written as it is.
        /// </summary>
        private void Write(Level level, string format, object[] args)
        {
            if (!this.Logger.IsEnabledFor(level))
            {
                return;
            }

            var message = args == null || args.Length == 0
                ? format
                : string.Format(CultureInfo.InvariantCulture, format, args);
            this.Logger.Log(DeclaringType, level, message, null);
        }
    }
}
