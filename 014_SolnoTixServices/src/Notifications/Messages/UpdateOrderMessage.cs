/*
 * Message for a changed pending order, built from a standard or DMA order through OpenMessage. A
 * PendingOrder also records its guaranteed and trailing flags, and the visitor renders the message
 * with the open builder.
 */
using SolnoTix.Services.DataObjects;

using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    public class UpdateOrderMessage : OpenMessage
    {
        internal override string MessageTitleKey { get { return "UpdateOrderMessage_Title"; } }

        public UpdateOrderMessage() { }
        public UpdateOrderMessage(PendingOrder order, ApiMarketInformationDTO market) : base(order, market) { }
        public UpdateOrderMessage(DmaPendingOrder order, ApiMarketInformationDTO market) : base(order, market) { }
        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitUpdateOrderMessage(this);
        }
    }
}
