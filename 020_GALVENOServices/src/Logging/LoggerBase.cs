/*
 * Wraps a log4net logger, fetched by name, behind the application's logging interface. Every write
 * method goes through Log, which checks the level with IsEnabledFor and passes the entry on with
 * DeclaringType. IsEnabledFor answers false when there is no log4net logger, so an instance made
 * by the protected parameterless constructor writes nothing. The format overloads build their text
 * with the invariant culture, and only when arguments are given.
 */
namespace GALVENO.Services.Logging
{
    using System;
    using System.Globalization;

    using log4net;
    using log4net.Core;

    /// <summary>
    /// A log4net logger of a given name, so that a part's output can be routed to its own appender.
    /// Derived classes only name the log.
    /// </summary>
    public class LoggerBase : IxneDor.Logging.ILogger
    {
        /// <summary>
        /// Passed with each entry, so that log4net records the caller above this class.
        /// </summary>
        private static readonly Type DeclaringType = typeof(LoggerBase);

        public LoggerBase(string name)
        {
            // log4net's LogManager hands back the same logger for the same name, so several
            // instances sharing a name write to the same configured logger and appenders.
            this.Logger = LogManager.GetLogger(name).Logger;
        }

        /// <summary>
        /// A logger with no log4net logger behind it: it writes nothing.
        /// </summary>
        protected LoggerBase()
        {
        }

        /// <summary>
        /// The log4net logger behind this one.
        /// </summary>
        protected log4net.Core.ILogger Logger { get; }

        /// <summary>
        /// The Is*Enabled properties and the write methods below take their level from these
        /// shortcuts, which derived classes can use too.
        /// </summary>
        protected static Level LevelTrace => Level.Trace;

        protected static Level LevelDebug => Level.Debug;

        protected static Level LevelInfo => Level.Info;

        protected static Level LevelWarn => Level.Warn;

        protected static Level LevelError => Level.Error;

        protected static Level LevelFatal => Level.Fatal;

        public bool IsTraceEnabled => this.IsEnabledFor(LevelTrace);

        public bool IsDebugEnabled => this.IsEnabledFor(LevelDebug);

        public bool IsInfoEnabled => this.IsEnabledFor(LevelInfo);

        public bool IsWarnEnabled => this.IsEnabledFor(LevelWarn);

        public bool IsErrorEnabled => this.IsEnabledFor(LevelError);

        public bool IsFatalEnabled => this.IsEnabledFor(LevelFatal);

        public void Trace(string message) => this.Log(LevelTrace, message, null);

        public void Trace(string format, params object[] args) => this.Log(LevelTrace, Format(format, args), null);

        public void Debug(string message) => this.Log(LevelDebug, message, null);

        public void Debug(string message, Exception exception) => this.Log(LevelDebug, message, exception);

        public void Debug(string format, params object[] args) => this.Log(LevelDebug, Format(format, args), null);

        /// <summary>
        /// Unlike the string overloads, the object goes to log4net unchanged, so log4net renders it
        /// itself, for example through its ToString.
        /// </summary>
        public void Debug(object message)
        {
            if (this.IsEnabledFor(LevelDebug))
            {
                this.Logger.Log(DeclaringType, LevelDebug, message, null);
            }
        }

        public void Info(string message) => this.Log(LevelInfo, message, null);

        public void Info(string message, Exception exception) => this.Log(LevelInfo, message, exception);

        public void Info(string format, params object[] args) => this.Log(LevelInfo, Format(format, args), null);

        public void Warning(string message) => this.Log(LevelWarn, message, null);

        /// <summary>
        /// The exception's message becomes the entry text; a null exception logs a null message and
        /// no exception.
        /// </summary>
        public void Warning(Exception exception) => this.Log(LevelWarn, exception?.Message, exception);

        public void Warning(string message, Exception exception) => this.Log(LevelWarn, message, exception);

        public void Warning(string format, params object[] args) => this.Log(LevelWarn, Format(format, args), null);

        /// <summary>
        /// Same as Warning, under the name some libraries expect.
        /// </summary>
        public void Warn(string message) => this.Log(LevelWarn, message, null);

        public void Warn(string message, Exception exception) => this.Log(LevelWarn, message, exception);

        public void Error(string message) => this.Log(LevelError, message, null);

        public void Error(Exception exception) => this.Log(LevelError, exception?.Message, exception);

        public void Error(string message, Exception exception) => this.Log(LevelError, message, exception);

        public void Error(string format, params object[] args) => this.Log(LevelError, Format(format, args), null);

        public void Fatal(string message) => this.Log(LevelFatal, message, null);

        public void Fatal(string message, Exception exception) => this.Log(LevelFatal, message, exception);

        /// <summary>
        /// Runs the action and logs, instead of throwing, an exception it raises.
        /// </summary>
        public void SafeInvoke(Action action)
        {
            // An exception from the action is logged at Error level through Error(Exception) and
            // is not rethrown; a null action raises NullReferenceException inside the try, which
            // is logged the same way.
            try
            {
                action();
            }
            catch (Exception e)
            {
                this.Error(e);
            }
        }

        private static string Format(string format, object[] args)
        {
            // Example: "{0} of {1}" with 3 and 5 gives "3 of 5"; with no arguments a text such as
            // "{x}" comes back unchanged, without going through string.Format.
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }

        private bool IsEnabledFor(Level level)
        {
            // Only the protected constructor leaves Logger null; checking it here lets every write
            // method skip the entry instead of dereferencing null.
            return this.Logger != null && this.Logger.IsEnabledFor(level);
        }

        private void Log(Level level, string message, Exception exception)
        {
            if (this.IsEnabledFor(level))
            {
                this.Logger.Log(DeclaringType, level, message, exception);
            }
        }
    }
}
