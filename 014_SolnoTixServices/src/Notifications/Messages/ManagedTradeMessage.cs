/*
 * Abstract open message for a managed position that also carries the position's trading account
 * name and code, copied at construction.
 */
using SolnoTix;

using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public abstract class ManagedTradeMessage : OpenMessage
    {
        public string TradingAccountCode { get; set; }

        public string TradingAccountName { get; set; }

        protected ManagedTradeMessage() { }
        /// <summary>
        /// A null position.Market ends in an ArgumentNullException from TradeMessage.
        /// </summary>
        protected ManagedTradeMessage(ManagedPosition position) : base(position, position.Market)
        {
            TradingAccountName = position.TradingAccountName;
            TradingAccountCode = position.TradingAccountCode;
        }
    }
}
