// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): a failure of the connection to the push server.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// The push server could not be reached or stopped answering.
    /// </summary>
    public class PushConnException : ClientException
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public PushConnException(string message)
            : base(message)
        {
        }
    }
}
