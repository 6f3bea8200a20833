namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications;

    /// <summary>
    /// Message about diagnostics update.
    /// </summary>
    public class DiagnosticsExpiredMessage : TextMessage
    {
        /// <summary>
        /// Localization key.
        /// </summary>
        internal const string LocalizationKey = "DiagnosticsMode_TimeLimitExpired_Notification";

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
        /// Initializes a new instance of the <see cref="DiagnosticsExpiredMessage"/> class.
        /// </summary>
        public DiagnosticsExpiredMessage()
        {
            // Shown with alert severity; the text comes from LocalizationKey through
            // VisitTextMessage.
            Type = ActivityMessageType.Alert;
        }
    }
}
