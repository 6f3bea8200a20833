/*
 * Adapts the application's logging base to Lightstreamer's logger-provider interface, so the
 * client library's own log lines go to one named logger. Every category the library asks for
 * receives the same instance, built in the constructor.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;
    using Lightstreamer.DotNet.Client.Log;
    using System;


    public class LoggerProvider : ILoggerProvider
    {
        private readonly ILogger _logger;

        public ILogger GetLogger(string category)
        {
            return _logger;
        }

        public LoggerProvider(string logger)
        {
            _logger = new Logger(logger);
        }

        /// <summary>
        /// The explicit members forward warn, debug and level checks to the base. The extra
        /// Warn(string) hides the base one and writes at warn level straight through the underlying
        /// logger, passing this type as the declaring type.
        /// </summary>
        private class Logger : LoggerBase, ILogger
        {
            private static readonly Type ThisDeclaringType = typeof(Logger);

            public Logger(string name)
                : base(name)
            {
            }

            void ILogger.Warn(string line, Exception exception)
            {
                base.Warn(line, exception);
            }

            void ILogger.Debug(string line)
            {
                base.Debug(line);
            }

            void ILogger.Debug(string line, Exception exception)
            {
                base.Debug(line, exception);
            }

            public new void Warn(string message)
            {
                base.Logger.Log(ThisDeclaringType, LevelWarn, message, null);
            }

            bool ILogger.IsWarnEnabled { get { return IsWarnEnabled; } }
            bool ILogger.IsErrorEnabled { get { return IsErrorEnabled; } }
            bool ILogger.IsFatalEnabled { get { return IsFatalEnabled; } }
        }
    }
}
