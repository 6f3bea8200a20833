/*
 * Application logger for the multi-streamer, writing under the name MultyStreamer.
 */
using GALVENO.Services.Logging;

namespace SolnoTix.Services.Streaming.Streamers
{
    public class MultyStreamerLogger : AppLogger, IMultyStreamerLogger
    {
        public MultyStreamerLogger()
            : base("MultyStreamer")
        {
        }
    }
}
