/*
 * Error-typed message that holds the trade order response of a rejected request, plus the
 * localization keys for red-card text. Rendering goes through VisitRedCardMessage, where
 * MessageVisitor builds the full message and TitleVisitor builds a title.
 */
using IxneDor;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Notifications.Messages
{
    public class RedCardMessage : Message
    {
        internal const string TitlePrefixKey = "_Title";
        internal const string MessageKey = "RedCardMessage_RequestDeclined";
        internal const string InstructionFormatKey = "RedCardMessage_InstructionFormatString";
        internal const string OrderFormatKey = "RedCardMessage_OrderFormatString";
        internal const string LimitFormatKey = "RedCardMessage_LimitFormatString";
        internal const string StopFormatKey = "RedCardMessage_StopFormatString";

        public RedCardMessage()
        {
            // Set in the constructor, so subclasses such as ManagedRedCardMessage are Error-typed
            // as well.
            Type = ActivityMessageType.Error;
        }

        public ApiTradeOrderResponseDTOBase Response { get; set; }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitRedCardMessage(this);
        }
    }
}
