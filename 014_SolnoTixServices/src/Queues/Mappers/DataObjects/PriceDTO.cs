namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    using System;

    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Interfaces;

    /// <summary>
    /// Represent dataObject that is sent from server to PriceManager
    /// </summary>
    public sealed class PriceDTO : ITick, IDatePoint
    {
        /// <summary>
        /// Market id
        /// </summary>
        public int MarketId { get; set; }

        /// <summary>
        /// Date of current tick
        /// </summary>
        public DateTime TickDate { get; set; }

        /// <summary>
        /// Bid price of market
        /// </summary>
        public decimal Bid { get; set; }

        /// <summary>
        /// Mid price of market
        /// </summary>
        public decimal Mid { get { return (this.Offer + this.Bid) / 2M; } }

        /// <summary>
        /// Ask price of market
        /// </summary>
        public decimal Ask { get { return this.Offer; } }

        /// <summary>
        /// Offer price of market
        /// </summary>
        public decimal Offer { get; set; }

        public decimal Price { get; set; }

        public decimal High { get; set; }

        public decimal Low { get; set; }

        public decimal Change { get; set; }

        public int Direction { get; set; }

        public string AuditId { get; set; }

        public MarketStatusSummary StatusSummary { get; set; }

        /// <summary>
        /// Any PriceType other than Ask or Bid, including undeclared values, yields Mid. Mid is the
        /// average of Offer and Bid, so Bid 1.10 and Offer 1.12 give 1.11. Ask is always Offer.
        /// </summary>
        public decimal GetPrice(PriceType priceType)
        {
            switch (priceType)
            {
                case PriceType.Ask:
                    return this.Ask;
                case PriceType.Bid:
                    return Bid;
                default:
                    return this.Mid;
            }
        }

        public decimal? Delta { get; set; }

        public decimal? ImpliedVolatility { get; set; }

        /// <summary>
        /// Explicit implementations, so ITick and IDatePoint consumers read TickDate as Date and
        /// use the same price selection.
        /// </summary>
        DateTime IDatePoint.Date => this.TickDate;

        decimal ITick.GetPrice(PriceType priceType) => this.GetPrice(priceType);
    }
}
