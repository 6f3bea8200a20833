/*
 * Two streamer actions, disconnect and reconnect, with implicit values 0 and 1.
 */
namespace SolnoTix.Services.Streaming.Events
{
    public enum StreamerAction
    {
        Disconnect,
        Reconnect
    }
}
