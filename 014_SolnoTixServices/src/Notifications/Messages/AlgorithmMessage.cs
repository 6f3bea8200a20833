using SolnoTix.Algo.Enums;
using System.Xml.Serialization;

namespace SolnoTix.Services.Notifications.Messages
{
    /// <summary>
    /// Represents a strategy message for strategy reporting.
    /// </summary>
    public class AlgorithmMessage : Message
    {

        /// <summary>
        /// Gets the actual message text.
        /// </summary>
        [XmlIgnore]
        public string Text { get; private set; }

        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        public AlgorithmMessage()
        {
        }

        public AlgorithmMessage(MessageType type, string text)
        {
            // Only Error maps to an error; every other MessageType is shown as informational.
            Type = type == MessageType.Error ? ActivityMessageType.Error : ActivityMessageType.Information;
            Text = text ?? string.Empty;
        }

        public override string Accept(IMessageVisitor visitor)
        {
            return visitor.VisitAlgorithmMessage(this);
        }
    }
}
