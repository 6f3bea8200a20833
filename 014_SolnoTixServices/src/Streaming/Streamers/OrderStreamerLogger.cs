/*
 * Supplies a logger under the "OrderStreamer" category, adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    public class OrderStreamerLogger : LoggerBase, IOrderStreamerLogger
    {
        public OrderStreamerLogger()
            : base("OrderStreamer")
        {
        }
    }
}
