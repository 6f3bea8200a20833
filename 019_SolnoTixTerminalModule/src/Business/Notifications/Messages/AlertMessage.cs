namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using SolnoTix.Services.Notifications.Messages;

    /// <summary>
    /// Base message for alerts.
    /// </summary>
    public abstract class AlertMessage : Message
    {
        /// <summary>
        /// These localization keys are shared by the chart alert builder; ChartAlertMessageBuilder
        /// maps each AlertCondition to one of the condition keys.
        /// </summary>
        internal static readonly string ConditionCrossedKey = "Alert_Message_Condition_Crossed";
        internal static readonly string ConditionCrossedBelowKey = "Alert_Message_Condition_CrossedBelow";
        internal static readonly string ConditionCrossedAboveKey = "Alert_Message_Condition_CrossedAbove";
        internal static readonly string ConditionHigherKey = "Alert_Message_Condition_Higher";
        internal static readonly string ConditionHigherOrEqualKey = "Alert_Message_Condition_HigherOrEqual";
        internal static readonly string ConditionLowerKey = "Alert_Message_Condition_Lower";
        internal static readonly string ConditionLowerOrEqualKey = "Alert_Message_Condition_LowerOrEqual";
        internal static readonly string AlertKey = "Alert_Message_Alert";
        internal static readonly string DateTimeKey = "Alert_Message_DateTime";
        internal static readonly string CommentKey = "Alert_Message_Comment";

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertMessage"/> class.
        /// </summary>
        protected AlertMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertMessage"/> class.
        /// </summary>
        /// <param name="marketName">Market name.</param>
        protected AlertMessage(string marketName)
        {
            // MarketName is kept as plain text so the market name stays in the saved notice.
            MarketName = marketName;
        }

        /// <summary>
        /// Gets or sets SoundFilePath.
        /// </summary>
        public string SoundFilePath { get; set; }

        /// <summary>
        /// Gets or sets MarketName.
        /// </summary>
        public string MarketName { get; set; }
    }
}
