namespace ForexTrader.Services.Data
{
    /// <summary>
    ///     Impact level of an economic calendar event
    /// </summary>
    internal enum Impact
    {
        /// <summary>
        /// Listed first, so default(Impact) and any unset field read as Low.
        /// </summary>
        Low,

        Medium,

        High
    }
}
