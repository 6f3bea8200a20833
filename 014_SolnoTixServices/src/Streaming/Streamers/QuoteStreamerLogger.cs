/*
 * Supplies a logger under the "QuoteStreamer" category, adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    internal class QuoteStreamerLogger : LoggerBase, IQuoteStreamerLogger
    {
        public QuoteStreamerLogger()
            : base("QuoteStreamer")
        {
        }
    }
}
