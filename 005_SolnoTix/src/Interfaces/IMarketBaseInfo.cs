namespace SolnoTix.Interfaces
{
    /// <summary>
    /// Market base info
    /// </summary>
    public interface IMarketBaseInfo
    {
        /// <summary>
        /// The market identifier.
        /// </summary>
        int MarketId { get; }

        /// <summary>
        /// The market name.
        /// </summary>
        string Name { get; }
    }
}
