/*
 * Supplies a logger under the "LightStreamer" category, adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    public class LightStreamerLogger : LoggerBase, ILightStreamerLogger
    {
        public LightStreamerLogger()
            : base("LightStreamer")
        {
        }
    }
}
