namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications.Messages;

    /// <summary>
    /// The DMA red card message.
    /// </summary>
    public class DmaRedCardMessage : Message
    {
        /// <summary>
        /// Gets or sets Text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            // Throws InvalidCastException unless the visitor also implements
            // ITerminalMessageVisitor.
            return ((ITerminalMessageVisitor)visitor).VisitDmaRedCardMessage(this);
        }
    }
}
