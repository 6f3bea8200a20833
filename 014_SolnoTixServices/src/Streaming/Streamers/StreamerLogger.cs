/*
 * Supplies a logger under the "MultyStreamer" category, adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    public class StreamerLogger : LoggerBase, IStreamerLogger
    {
        public StreamerLogger() : base("MultyStreamer")
        {
        }
    }
}
