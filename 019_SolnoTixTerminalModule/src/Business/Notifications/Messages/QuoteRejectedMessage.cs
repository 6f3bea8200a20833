namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications;
    using SolnoTix.Services.Notifications.Messages;

    /// <summary>
    /// Message about rejected quote.
    /// </summary>
    public class QuoteRejectedMessage : Message
    {
        /// <summary>
        /// Used by the visitor for the first line of the text; the second line comes from ReasonId.
        /// </summary>
        internal const string QuoteRejectedMessageKey = "QuoteConfirmationView_QuoteRejectedMessage";
        /// <summary>
        /// Gets or sets ReasonId.
        /// </summary>
        public int ReasonId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteRejectedMessage"/> class.
        /// </summary>
        public QuoteRejectedMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteRejectedMessage"/> class.
        /// </summary>
        /// <param name="reasonId">Reason's identifier.</param>
        public QuoteRejectedMessage(int reasonId)
        {
            // The parameterless constructor does not set Type, so notices built by it, including
            // ones created during deserialization, keep the default Type from Message.
            ReasonId = reasonId;
            Type = ActivityMessageType.Warning;
        }

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor for alert notifications.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            return ((ITerminalMessageVisitor)visitor).VisitQuoteRejectedMessage(this);
        }
    }
}
