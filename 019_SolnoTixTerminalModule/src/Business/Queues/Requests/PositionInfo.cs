namespace SolnoTix.TerminalModule.Business.Queues.Requests
{
    using SolnoTix.Services.Origins;

    /// <summary>
    /// Composites position info.
    /// </summary>
    public class PositionInfo
    {
        /// <summary>
        /// Gets or sets the market identifier.
        /// </summary>
        /// <value>
        /// The market identifier.
        /// </value>
        public int MarketId { get; set; }

        /// <summary>
        /// Gets or sets the order identifier.
        /// </summary>
        /// <value>
        /// The order identifier.
        /// </value>
        public int OrderId { get; set; }

        /// <summary>
        /// Gets or sets the ticket identifier.
        /// </summary>
        /// <value>
        /// The ticket identifier.
        /// </value>
        public string TicketId { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is buy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is buy; otherwise, <c>false</c>.
        /// </value>
        public bool IsBuy { get; set; }

        /// <summary>
        /// Gets or sets the origin.
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public Origin Origin { get; set; }

        /// <summary>
        /// Gets or sets the knockout level.
        /// </summary>
        /// <value>
        /// The knockout level.
        /// </value>
        public decimal? KnockoutLevel { get; set; }

        /// <summary>
        /// Gets or sets the knockout is buy.
        /// </summary>
        /// <value>
        /// The knockout is buy.
        /// </value>
        public bool? KnockoutIsBuy { get; set; }
    }
}
