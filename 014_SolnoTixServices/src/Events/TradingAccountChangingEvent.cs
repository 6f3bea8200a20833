/*
 * Pub/sub event for a trading account change, carrying a nullable trading account id fixed at
 * construction.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Events
{
    public class TradingAccountChangingEventArgs
    {
        public int? TradingAccountId { get; }

        public TradingAccountChangingEventArgs(int? tradingAccountId)
        {
            TradingAccountId = tradingAccountId;
        }
    }
    public class TradingAccountChangingEvent : CiPubSubEvent<TradingAccountChangingEventArgs>
    {
    }
}
