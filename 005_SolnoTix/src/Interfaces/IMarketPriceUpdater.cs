namespace SolnoTix.Interfaces
{
    /// <summary>
    /// Interface for market price updater.
    /// </summary>
    public interface IMarketPriceUpdater
    {
        /// <summary>
        /// Updates market price.
        /// </summary>
        /// <param name="priceValue">
        /// The price value.
        /// </param>
        /// <param name="priceValueNoWrap">
        /// The price value without wrapping.
        /// </param>
        void Update(string priceValue, string priceValueNoWrap);
    }
}
