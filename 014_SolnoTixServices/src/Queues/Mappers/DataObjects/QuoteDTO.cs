using System;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    /// <summary>
    /// A dealer's quote for an order, as streamed.
    /// </summary>
    public class QuoteDTO
    {
        public int QuoteId { get; set; }

        public int OrderId { get; set; }

        public int MarketId { get; set; }

        public decimal BidPrice { get; set; }

        public decimal BidAdjust { get; set; }

        public decimal OfferPrice { get; set; }

        public decimal OfferAdjust { get; set; }

        public decimal Quantity { get; set; }

        public int CurrencyId { get; set; }

        public int StatusId { get; set; }

        public int TypeId { get; set; }

        public DateTime RequestDateTimeUTC { get; set; }

        /// <summary>
        /// Null until the quote is approved.
        /// </summary>
        public DateTime? ApprovalDateTimeUTC { get; set; }

        /// <summary>
        /// Seconds the client has to accept the quote.
        /// </summary>
        public int BreathTimeSecs { get; set; }

        public bool IsOversize { get; set; }

        public int ReasonId { get; set; }

        public int TradingAccountId { get; set; }

        /// <summary>
        /// StatusId as a status.
        /// </summary>
        public QuoteStatus Status => (QuoteStatus)StatusId;
    }
}
