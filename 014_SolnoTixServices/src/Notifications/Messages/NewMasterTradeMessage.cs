/*
 * Master-trade message for a new master position, built from the position and its accepted child
 * messages. Its rejected group starts empty, and the visitor renders it with the master builder.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class NewMasterTradeMessage : MasterTradeMessage
    {
        internal override string MessageTitleKey { get { return "ManagedMessages_NewMasterTrade"; } }

        public NewMasterTradeMessage() { }
        public NewMasterTradeMessage(OpenPosition position, Message[] acceptedMessages) : base(position, acceptedMessages) { }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitNewMasterTradeMessage(this);
        }
    }
}
