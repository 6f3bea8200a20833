/*
 * Message for a newly opened position, rendered by the open builder. Beyond the open-message
 * fields it records the position's order id.
 */
using SolnoTix.Services.DataObjects;

using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public class NewTradeMessage : OpenMessage
    {
        internal override string MessageTitleKey { get { return "OpenPositionMessage_Title"; } }

        public int OrderId { get; set; }

        public NewTradeMessage() { }

        /// <summary>
        /// MarketId is taken from the DTO after the base constructors have run, so this assignment
        /// is the value that remains.
        /// </summary>
        public NewTradeMessage(OpenPosition order, ApiMarketInformationDTO market) : base(order, market)
        {
            MarketId = market.MarketId;
            OrderId = order.OrderId;
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitNewTradeMessage(this);
        }
    }
}
