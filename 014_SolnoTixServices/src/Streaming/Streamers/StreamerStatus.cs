/*
 * Connection states of a streamer, in order: disconnected, connecting, connected.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    public enum StreamerStatus
    {
        Disconnected,
        Connecting,
        Connected
    }
}
