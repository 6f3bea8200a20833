/*
 * Message for a deleted pending order. Each constructor binds to whichever CloseMessage overload
 * its order type converts to. It is dispatched to VisitDeleteOrderMessage, which MessageVisitor
 * renders with the close builder, the same way as a closed trade.
 */
using SolnoTix.Services.DataObjects;

using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public class DeleteOrderMessage : CloseMessage
    {
        internal override string MessageTitleKey { get { return "CloseOrderMessage_Title"; } }

        public DeleteOrderMessage() { }
        public DeleteOrderMessage(PendingOrder order, ApiMarketInformationDTO market) : base(order, market) { }
        public DeleteOrderMessage(DmaPendingOrder order, ApiMarketInformationDTO market) : base(order, market) { }
        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitDeleteOrderMessage(this);
        }
    }
}
