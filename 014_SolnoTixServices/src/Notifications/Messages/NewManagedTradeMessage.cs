/*
 * Managed-trade message for a newly opened managed position. It supplies its title key and
 * dispatches to VisitNewManagedTradeMessage, which uses the managed-trade builder.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class NewManagedTradeMessage : ManagedTradeMessage
    {
        internal override string MessageTitleKey { get { return "ManagedMessages_NewManagedTrade"; } }

        public NewManagedTradeMessage() { }
        public NewManagedTradeMessage(ManagedPosition position) : base(position) { }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitNewManagedTradeMessage(this);
        }
    }
}
