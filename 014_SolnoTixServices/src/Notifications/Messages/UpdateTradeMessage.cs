/*
 * Message for a changed open position, built through OpenMessage's order-details path with its own
 * title key and rendered by the open builder.
 */
using SolnoTix.Services.DataObjects;

using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class UpdateTradeMessage : OpenMessage
    {
        internal override string MessageTitleKey { get { return "UpdatePositionMessage_Title"; } }

        public UpdateTradeMessage() { }
        public UpdateTradeMessage(OpenPosition order, ApiMarketInformationDTO market) : base(order, market) { }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitUpdateTradeMessage(this);
        }
    }
}
