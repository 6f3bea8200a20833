namespace SolnoTix.Algo.Enums
{
    /// <summary>
    /// Above is 0 and is therefore the default.
    /// </summary>
    public enum SymbolLocation
    {
        /// <summary>
        /// Above the candlestick image..
        /// </summary>
        Above,

        /// <summary>
        /// Below the candlestick image..
        /// </summary>
        Below
    }
}
