// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the logger the client writes to.
namespace Lightstreamer.DotNet.Client.Log
{
    using System;

    /// <summary>
    /// A log the client writes its messages to.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Whether warnings are written.
        /// </summary>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// Whether errors are written.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Whether fatal errors are written.
        /// </summary>
        bool IsFatalEnabled { get; }

        /// <summary>
        /// Writes a warning.
        /// </summary>
        void Warn(string line);

        /// <summary>
        /// Writes a warning with its exception.
        /// </summary>
        void Warn(string line, Exception exception);

        /// <summary>
        /// Writes a debug line.
        /// </summary>
        void Debug(string line);

        /// <summary>
        /// Writes a debug line with its exception.
        /// </summary>
        void Debug(string line, Exception exception);
    }
}
