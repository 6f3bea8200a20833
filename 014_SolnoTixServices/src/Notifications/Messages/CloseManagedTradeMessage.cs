/*
 * Defines the notification for closing a managed trade: the position goes to the
 * ManagedTradeMessage base, the class supplies its own title key, and Accept sends it to the
 * visitor's close-managed method.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class CloseManagedTradeMessage : ManagedTradeMessage
    {
        internal override string MessageTitleKey => "ManagedMessages_CloseManagedTrade";

        public CloseManagedTradeMessage()
        {
        }

        public CloseManagedTradeMessage(ManagedPosition position) : base(position)
        {
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitCloseManagedTradeMessage(this);
        }
    }
}
