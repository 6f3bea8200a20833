namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications;

    /// <summary>
    /// Message about expired quote.
    /// </summary>
    public class QuoteExpiredMessage : TextMessage
    {
        /// <summary>
        /// Localization key.
        /// </summary>
        internal const string LocalizationKey = "QuoteConfirmationView_QuoteExpiredMessage";

        /// <summary>
        /// Gets the key for localized message.
        /// </summary>
        public override string MessageKey
        {
            get
            {
                return LocalizationKey;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteExpiredMessage"/> class.
        /// </summary>
        public QuoteExpiredMessage()
        {
            // Warning severity; there is no other data, and the text is fixed by LocalizationKey.
            Type = ActivityMessageType.Warning;
        }
    }
}
