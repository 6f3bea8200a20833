/*
 * Message for a declined order that stores only a reason id. MessageVisitor shows that id as its
 * OrderStatusReason lookup text, and the parameterless constructor leaves it at 0.
 */
namespace SolnoTix.Services.Notifications.Messages
{
    public class OrderDeclinedMessage : Message
    {
        public int ReasonId { get; set; }

        public OrderDeclinedMessage() { }
        public OrderDeclinedMessage(int reasonId)
        {
            ReasonId = reasonId;
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitOrderDeclinedMessage(this);
        }
    }
}
