/*
 * Master-trade message for a changed master position, built from the position and its accepted
 * child messages. Its rejected group starts empty, and the visitor renders it with the master
 * builder.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class UpdateMasterTradeMessage : MasterTradeMessage
    {
        internal override string MessageTitleKey { get { return "ManagedMessages_UpdateMasterTrade"; } }

        public UpdateMasterTradeMessage() { }
        public UpdateMasterTradeMessage(OpenPosition position, Message[] acceptedMessages) : base(position, acceptedMessages) { }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitUpdateMasterTradeMessage(this);
        }
    }
}
