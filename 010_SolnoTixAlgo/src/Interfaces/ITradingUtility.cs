namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines API to trading information
    /// </summary>
    public interface ITradingUtility
    {
        /// <summary>
        /// Get sell position count
        /// </summary>
        /// <returns></returns>
        int GetSellPositionCount();

        /// <summary>
        /// Get buy position count
        /// </summary>
        /// <returns></returns>
        int GetBuyPositionCount();
    }
}
