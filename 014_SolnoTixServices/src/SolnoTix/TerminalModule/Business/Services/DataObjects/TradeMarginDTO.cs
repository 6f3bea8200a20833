using SolnoTix.Enums;


namespace SolnoTix.Services.DataObjects
{
    /// <summary>
    /// Represents the margin information for a given trade
    /// </summary>
    public class TradeMarginDTO
    {
        /// <summary>
        /// The client account Id
        /// </summary>
        public int ClientAccountId { get; set; }

        /// <summary>
        /// Trade direction
        /// </summary>
        public OrderDirection DirectionId { get; set; }

        /// <summary>
        /// The trade margin requirements in default account currency
        /// </summary>
        public decimal MarginRequirementConverted { get; set; }

        /// <summary>
        /// The currency Id for the default client account currency
        /// </summary>
        public int MarginRequirementConvertedCurrencyId { get; set; }

        /// <summary>
        /// The currency iso code for the default client account currency
        /// </summary>
        public string MarginRequirementConvertedCurrencyISOCode { get; set; }

        /// <summary>
        /// Market id 
        /// </summary>
        public int MarketId { get; set; }

        /// <summary>
        /// Market type
        /// </summary>
        public int MarketTypeId { get; set; }

        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        /// <value>
        /// The multiplier.
        /// </value>
        public decimal Multiplier { get; set; }

        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>
        /// The order id.
        /// </value>
        public int OrderId { get; set; }

        /// <summary>
        /// Trade Open Equity in default account currency
        /// </summary>
        public decimal OTEConverted { get; set; }

        /// <summary>
        /// The currency Id for the default client account currency
        /// </summary>
        public int OTEConvertedCurrencyId { get; set; }

        /// <summary>
        /// The currency iso code for the default client account currency
        /// </summary>
        public string OTEConvertedCurrencyISOCode { get; set; }

        /// <summary>
        /// The price calculated at
        /// </summary>
        public decimal PriceCalculatedAt { get; set; }

        /// <summary>
        /// The price taken at
        /// </summary>
        public decimal PriceTakenAt { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public decimal Quantity { get; set; }
    }
}
