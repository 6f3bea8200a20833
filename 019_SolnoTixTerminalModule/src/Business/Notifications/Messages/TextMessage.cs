namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications.Messages;

    /// <summary>
    /// Message with a localized text.
    /// </summary>
    public abstract class TextMessage : Message
    {
        /// <summary>
        /// Gets the key for localized message.
        /// </summary>
        public abstract string MessageKey { get; }

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor for alert notifications.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            // Every subclass gets its text by looking up its MessageKey; the visitor must
            // implement ITerminalMessageVisitor or the cast throws.
            return ((ITerminalMessageVisitor)visitor).VisitTextMessage(this);
        }
    }
}
