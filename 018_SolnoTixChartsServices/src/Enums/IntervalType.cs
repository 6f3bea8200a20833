namespace SolnoTix.Charts.Services.Enums
{
    /// <summary>
    /// Defines the period type of a candle.
    /// </summary>
    public enum IntervalType
    {
        /// <summary>
        /// Member order sets the underlying values; reordering changes stored numbers.
        /// </summary>
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        Tick
    }
}
