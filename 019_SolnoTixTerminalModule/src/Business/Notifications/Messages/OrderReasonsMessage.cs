namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications.Messages;

    /// <summary>
    /// Order reasons notification.
    /// </summary>
    public sealed class OrderReasonsMessage : Message
    {
        #region Properties

        /// <summary>
        /// Gets or sets Reason.
        /// </summary>
        public int Reason { get; set; }

        #endregion

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            // Needs an ITerminalMessageVisitor; any other visitor makes the cast throw.
            return ((ITerminalMessageVisitor)visitor).VisitOrderReasonsMessage(this);
        }
    }
}
