/*
 * Supplies a logger under the "PriceStreamer" category, adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    public class PriceStreamerLogger : LoggerBase, IPriceStreamerLogger
    {
        public PriceStreamerLogger() : base("PriceStreamer")
        {
        }
    }
}
