/*
 * Message for a declined order that carries a numeric reason id. Accept dispatches to the
 * visitor's VisitOrderDeclainedMessage and returns that method's string.
 */
namespace SolnoTix.Services.Notifications.Messages
{
    public class OrderDeclainedMessage : Message
    {
        public int ReasonId { get; set; }

        public OrderDeclainedMessage(int reasonId)
        {
            this.ReasonId = reasonId;
        }

        public OrderDeclainedMessage()
        {
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitOrderDeclainedMessage(this);
        }
    }
}
