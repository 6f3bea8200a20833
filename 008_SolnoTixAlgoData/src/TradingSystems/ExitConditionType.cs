namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// Exit conditions on KER. Values are implicit, so reordering the members changes their
    /// numbers.
    /// </summary>
    public enum ExitConditionType
    {
        KER_above_UpTrendThreshold,
        KER_below_Zero,
        KER_below_DownTrendThreshold,

        /// <summary>
        /// Exit when the efficiency ratio falls back below the up-trend threshold.
        /// </summary>
        KER_below_UpTrendThreshold = 3
    }
}
