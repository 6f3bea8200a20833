/*
 * Root of all notification messages. It stamps each message with a creation time and a type as XML
 * attributes and leaves rendering to a visitor through Accept.
 */
using System;

using System.Xml.Serialization;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Notifications.Messages
{
    /// <summary>
    /// Registers the four master-trade subtypes so XmlSerializer accepts them where a Message is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(CancelMasterTradeMessage))]
    [XmlInclude(typeof(NewMasterTradeMessage))]
    [XmlInclude(typeof(CloseMasterTradeMessage))]
    [XmlInclude(typeof(UpdateMasterTradeMessage))]
    public abstract class Message
    {
        [XmlAttribute]
        public DateTime Date { get; set; }
        [XmlAttribute]
        public ActivityMessageType Type { get; set; }

        protected Message()
        {
            // Local clock time. When XmlSerializer reads a message, it replaces this value with
            // the one in the Date attribute.
            Date = DateTime.Now;
        }

        /// <summary>
        /// Returns the message description.
        /// </summary>
        /// <returns>String describing the message.</returns>
        public abstract string Accept(IMessageVisitor visitor);
    }
}
