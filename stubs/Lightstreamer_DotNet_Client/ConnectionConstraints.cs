// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the limits asked for a connection.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// Limits the client asks the server to keep on a connection.
    /// </summary>
    public class ConnectionConstraints
    {
        /// <summary>
        /// Maximum bandwidth in kbit/s.
        /// </summary>
        public double MaxBandwidth { get; set; }
    }
}
