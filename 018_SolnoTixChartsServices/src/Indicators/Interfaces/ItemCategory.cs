namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    /// <summary>
    /// Represents a category of the indicator or trading system.
    /// </summary>
    public enum ItemCategory
    {
        /// <summary>
        /// Represents all indicators or trading systems.
        /// </summary>
        All,

        /// <summary>
        /// Represents a user indicators or trading systems.
        /// </summary>
        User,

        /// <summary>
        /// Represents a system indicators or trading systems.
        /// </summary>
        System,

        /// <summary>
        /// Represents a most frequently used indicators or trading systems.
        /// </summary>
        FrequentlyUsed,

        /// <summary>
        /// Represents a quick list indicators or trading systems.
        /// </summary>
        QuickList
    }
}
