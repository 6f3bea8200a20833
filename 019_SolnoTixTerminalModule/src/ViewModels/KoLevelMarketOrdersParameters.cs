namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Class of parameters for KoLevel Orders
    /// </summary>
    public class KoLevelMarketOrdersParameters
    {
        /// <summary>
        /// Gets or sets the market id for kolevel orders
        /// </summary>
        public int MarketId { get; set; }

        /// <summary>
        /// Gets or sets the ko level price for orders
        /// </summary>
        public decimal KoLevel { get; set; }

        /// <summary>
        /// Gets or sets if market is up market 
        /// Needed for return order direction
        /// </summary>
        public bool IsUpMarket { get; set; }
    }
}
