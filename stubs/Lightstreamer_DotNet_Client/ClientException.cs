// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): base of the client's exceptions.
namespace Lightstreamer.DotNet.Client
{
    using System;

    /// <summary>
    /// Base of every error the client reports.
    /// </summary>
    public class ClientException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public ClientException(string message)
            : base(message)
        {
        }
    }
}
