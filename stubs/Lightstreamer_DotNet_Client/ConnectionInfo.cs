// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): what a connection is opened with.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// Server address, adapter and credentials of a connection.
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// Address of the push server.
        /// </summary>
        public string PushServerUrl { get; set; }

        /// <summary>
        /// Name of the adapter set on the server.
        /// </summary>
        public string Adapter { get; set; }

        /// <summary>
        /// User name.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Password (the session id).
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Length of the streaming response; 0 lets the server choose.
        /// </summary>
        public long ContentLength { get; set; }

        /// <summary>
        /// Limits asked for the connection.
        /// </summary>
        public ConnectionConstraints Constraints { get; } = new ConnectionConstraints();
    }
}
