// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the listener of a connection.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// Told what happens to the connection to the push server.
    /// </summary>
    public interface IConnectionListener
    {
        /// <summary>
        /// The connection answered the first request.
        /// </summary>
        void OnConnectionEstablished();

        /// <summary>
        /// The session started, streaming or polling.
        /// </summary>
        void OnSessionStarted(bool isPolling);

        /// <summary>
        /// Bytes were received.
        /// </summary>
        void OnNewBytes(long bytes);

        /// <summary>
        /// The server sent data that could not be read.
        /// </summary>
        void OnDataError(PushServerException e);

        /// <summary>
        /// The connection has been silent too long, or speaks again.
        /// </summary>
        void OnActivityWarning(bool warningOn);

        /// <summary>
        /// The connection was closed.
        /// </summary>
        void OnClose();

        /// <summary>
        /// The server ended the session.
        /// </summary>
        void OnEnd(int cause);

        /// <summary>
        /// The server refused the session.
        /// </summary>
        void OnFailure(PushServerException e);

        /// <summary>
        /// The connection failed.
        /// </summary>
        void OnFailure(PushConnException e);
    }
}
