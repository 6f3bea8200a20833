/*
 * Supplies an ITradeMarginStreamerLogger by passing the fixed name "TradeMarginStreamer" to
 * LoggerBase.
 */
using GALVENO.Services.Logging;

namespace SolnoTix.Services.Streaming.Streamers
{
    internal class TradeMarginStreamerLogger : LoggerBase, ITradeMarginStreamerLogger
    {
        public TradeMarginStreamerLogger() : base("TradeMarginStreamer")
        {
        }
    }
}
