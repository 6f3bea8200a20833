/*
 * Wraps an error DTO as an Error-typed message. MessageVisitor renders it with BuildDetails and
 * TitleVisitor with BuildMessage.
 */
using SolnoTix.Services.DataObjects;

using System.Xml.Serialization;

namespace SolnoTix.Services.Notifications.Messages
{
    public class ErrorMessage : Message
    {
        public ErrorMessage()
        {
            Type = ActivityMessageType.Error;
        }

        public ErrorDTO Error { get; set; }
        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitErrorMessage(this);
        }
    }
}
