/*
 * Managed-trade message for a changed managed position. It supplies its title key and dispatches
 * to VisitUpdateManagedTradeMessage, which uses the managed-trade builder.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class UpdateManagedTradeMessage : ManagedTradeMessage
    {
        internal override string MessageTitleKey { get { return "ManagedMessages_UpdateManagedTrade"; } }

        public UpdateManagedTradeMessage() { }
        public UpdateManagedTradeMessage(ManagedPosition position) : base(position) { }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitUpdateManagedTradeMessage(this);
        }
    }
}
