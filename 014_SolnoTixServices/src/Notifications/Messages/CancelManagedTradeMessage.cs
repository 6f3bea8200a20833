/*
 * Defines the notification for cancelling a managed trade: the position goes to the
 * ManagedTradeMessage base, the class supplies its own title key, and Accept sends it to the
 * visitor's cancel-managed method.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class CancelManagedTradeMessage : ManagedTradeMessage
    {
        internal override string MessageTitleKey => "ManagedMessages_CancelMannagedTrades";

        public CancelManagedTradeMessage()
        {
        }

        public CancelManagedTradeMessage(ManagedPosition position) : base(position)
        {
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitCancelManagedTradeMessage(this);
        }
    }
}
