/*
 * Supplies a logger under the "AccountMarginStreamer" category through the shared logging base,
 * adding no behaviour.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;


    internal class AccountMarginStreamerLogger : LoggerBase, IAccountMarginStreamerLogger
    {
        public AccountMarginStreamerLogger() 
            : base("AccountMarginStreamer")
        {
        }
    }
}
