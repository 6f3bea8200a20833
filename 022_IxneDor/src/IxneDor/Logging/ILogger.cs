using System;

namespace IxneDor.Logging
{
    /// <summary>
    /// Writes messages to the application log, by level.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Gets whether debug messages are written.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Writes a trace message; the arguments fill the format.
        /// </summary>
        void Trace(string format, params object[] args);

        /// <summary>
        /// Writes a debug message; the arguments fill the format.
        /// </summary>
        void Debug(string format, params object[] args);

        /// <summary>
        /// Writes a debug message with an exception.
        /// </summary>
        void Debug(string message, Exception exception);

        /// <summary>
        /// Writes a debug entry whose message is the object itself, for layouts that read it.
        /// </summary>
        void Debug(object message);

        /// <summary>
        /// Writes an information message; the arguments fill the format.
        /// </summary>
        void Info(string format, params object[] args);

        /// <summary>
        /// Writes an information message with an exception.
        /// </summary>
        void Info(string message, Exception exception);

        /// <summary>
        /// Writes a warning; the arguments fill the format.
        /// </summary>
        void Warning(string format, params object[] args);

        /// <summary>
        /// Writes a warning with an exception.
        /// </summary>
        void Warning(string message, Exception exception);

        /// <summary>
        /// Writes an exception as a warning.
        /// </summary>
        void Warning(Exception exception);

        /// <summary>
        /// Writes an error; the arguments fill the format.
        /// </summary>
        void Error(string format, params object[] args);

        /// <summary>
        /// Writes an error with an exception.
        /// </summary>
        void Error(string message, Exception exception);

        /// <summary>
        /// Writes an exception as an error.
        /// </summary>
        void Error(Exception exception);

        /// <summary>
        /// Runs the action; an exception it throws is written as an error and not passed on.
        /// </summary>
        void SafeInvoke(Action action);
    }
}
