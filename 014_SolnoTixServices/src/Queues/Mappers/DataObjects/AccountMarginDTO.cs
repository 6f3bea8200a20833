namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Margin figures of an account, in the account's currency.
    /// </summary>
    [DataContract()]
    public class AccountMarginDTO
    {
        [DataMember(Name = "cash")]
        public decimal Cash { get; set; }

        [DataMember(Name = "currencyId")]
        public int CurrencyId { get; set; }

        [DataMember(Name = "margin")]
        public decimal Margin { get; set; }

        /// <summary>
        /// Margin used as a share of the equity.
        /// </summary>
        [DataMember(Name = "marginIndicator")]
        public decimal MarginIndicator { get; set; }

        [DataMember(Name = "netEquity")]
        public decimal NetEquity { get; set; }

        /// <summary>
        /// Profit or loss of the open trades.
        /// </summary>
        [DataMember(Name = "openTradeEquity")]
        public decimal OpenTradeEquity { get; set; }

        [DataMember(Name = "pendingFunds")]
        public decimal PendingFunds { get; set; }

        [DataMember(Name = "totalMarginRequirement")]
        public decimal TotalMarginRequirement { get; set; }

        /// <summary>
        /// Funds left for new trades.
        /// </summary>
        [DataMember(Name = "tradeableFunds")]
        public decimal TradeableFunds { get; set; }

        [DataMember(Name = "tradingResource")]
        public decimal TradingResource { get; set; }
    }
}
