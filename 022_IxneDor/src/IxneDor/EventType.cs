namespace IxneDor
{
    /// <summary>
    /// Categories and actions of the analytics events, as constants for <see cref="AnalyticsAttribute"/>.
    /// </summary>
    public static class EventType
    {
        /// <summary>
        /// Events of the trade tickets.
        /// </summary>
        public static class TradeEvents
        {
            /// <summary>
            /// The category of the deal ticket events.
            /// </summary>
            public const string DealTicket = "Deal Ticket";

            /// <summary>
            /// A deal ticket was opened.
            /// </summary>
            public const string DealTicketOpen = "Opened";
        }
    }
}
