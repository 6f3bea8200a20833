/*
 * Abstract open message for a master trade. It holds the child messages grouped as accepted or
 * rejected, and both groups are serialized as data members.
 */
using SolnoTix.Services.Portfolio.Positions;

using System.Runtime.Serialization;

namespace SolnoTix.Services.Notifications.Messages
{
    [DataContract]
    public abstract class MasterTradeMessage : OpenMessage
    {
        [DataMember]
        public Message[] AcceptedMessages { get; set; }

        [DataMember]
        public Message[] RejectedMessages { get; set; }

        protected MasterTradeMessage()
        {
            InitMessages();
        }
        protected MasterTradeMessage(OpenPosition position, Message[] acceptedMessages) : base(position, position.Market)
        {
            // Both arrays start empty so MasterTradeMessageBuilder's length checks have an array
            // to read. Only AcceptedMessages is then replaced, by the argument as given.
            InitMessages();

            AcceptedMessages = acceptedMessages;
        }

        private void InitMessages()
        {
            AcceptedMessages = new Message[0];
            RejectedMessages = new Message[0];
        }
    }
}
