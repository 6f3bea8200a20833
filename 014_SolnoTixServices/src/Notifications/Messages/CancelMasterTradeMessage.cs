/*
 * Defines the notification for cancelling a master trade: the position and the array of accepted
 * messages go to the MasterTradeMessage base, and Accept sends it to the visitor's cancel-master
 * method.
 */
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Notifications.Messages
{
    public class CancelMasterTradeMessage : MasterTradeMessage
    {
        internal override string MessageTitleKey => "ManagedMessages_CancelMasterTrade";

        public CancelMasterTradeMessage()
        {
        }

        public CancelMasterTradeMessage(OpenPosition position, Message[] acceptedMessages) : base(position, acceptedMessages)
        {
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitCancelMasterTradeMessage(this);
        }
    }
}
