namespace SolnoTix.Charts.ChartObjects.Implementations.Enums
{
    /// <summary>
    /// Line source enumeration
    /// </summary>
    public enum LineSources
    {
        /// <summary>
        /// Represents 'Close' data
        /// </summary>
        Close,

        /// <summary>
        /// Represents 'Open' data
        /// </summary>
        Open,

        /// <summary>
        /// Represents 'Low' data
        /// </summary>
        Low,

        /// <summary>
        /// Represents 'High' data
        /// </summary>
        High,

        /// <summary>
        /// Represents 'Typical' data
        /// </summary>
        Typical,

        /// <summary>
        /// Represents 'Median' data
        /// </summary>
        Median,

        /// <summary>
        /// Represents 'Heikin-Ashi close' data
        /// </summary>
        HaClose,

        /// <summary>
        /// Represents 'Heikin-Ashi open' data
        /// </summary>
        HaOpen,

        /// <summary>
        /// Represents 'Heikin-Ashi low' data
        /// </summary>
        HaLow,

        /// <summary>
        /// Represents 'Heikin-Ashi high' data
        /// </summary>
        HaHigh,
    }
}
