// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): an error the push server answers with.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// The push server refused a request; ErrorCode tells why.
    /// </summary>
    public class PushServerException : ClientException
    {
        /// <summary>
        /// Creates the exception with the server's error code and message.
        /// </summary>
        public PushServerException(int errorCode, string message)
            : base(message)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The server's error code.
        /// </summary>
        public int ErrorCode { get; }
    }
}
