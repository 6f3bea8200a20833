namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using System;

    using SolnoTix.Enums;

    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Notifications;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.TerminalModule.Business.Alerts;

    /// <summary>
    /// Message for tick alerts.
    /// </summary>
    public class TickAlertMessage : AlertMessage
    {
        /// <summary>
        /// Gets or sets <see cref="Price"/>.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets <see cref="Direction"/>.
        /// </summary>
        public OrderDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ConditionType"/>.
        /// </summary>
        public AlertCriterion ConditionType { get; set; }

        /// <summary>
        /// Gets or sets <see cref="Comment"/>.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets <see cref="MarketId"/>.
        /// </summary>
        public int MarketId { get; set; }

        /// <summary>
        /// Gets or sets <see cref="TriggeredDate"/>.
        /// </summary>
        public System.DateTime TriggeredDate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TickAlertMessage"/> class.
        /// </summary>
        public TickAlertMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TickAlertMessage"/> class.
        /// </summary>
        public TickAlertMessage(AlertSignal info)
            : base(info.MarketName)
        {
            Price = info.Price;
            Direction = info.Direction;
            ConditionType = info.ConditionType;
            Comment = info.Comment;
            SoundFilePath = info.SoundFilePath;
            MarketId = info.MarketId;
            TriggeredDate = info.TriggeredDate;
            Type = ActivityMessageType.Alert;
            // Date is when the notice was created, in UTC; TriggeredDate keeps the time from the
            // signal.
            Date = DateTime.UtcNow;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TickAlertMessage"/> class.
        /// </summary>
        internal TickAlertMessage(decimal price, OrderDirection direction, string comment, int marketId, System.DateTime triggeredDate, string soundFilePath)
        {
            Price = price;
            Direction = direction;
            Comment = comment;
            MarketId = marketId;
            TriggeredDate = triggeredDate;
            SoundFilePath = soundFilePath;
            Type = ActivityMessageType.Alert;
            // Unlike the AlertSignal constructor, this one leaves ConditionType and MarketName
            // unset.
            Date = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            return ((ITerminalMessageVisitor)visitor).VisitTickAlertMessage(this);
        }
    }
}
