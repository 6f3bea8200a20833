namespace GoogleAnalytics.Services.Enums
{
    /// <summary>
    /// Hit types
    /// </summary>
    public enum HitTypes
    {
        /// <summary>
        /// Request for screen view
        /// </summary>
        ScreenView,
        /// <summary>
        /// Request for event.
        /// </summary>
        Event,
        /// <summary>
        /// Request for exception.
        /// </summary>
        Exception,
        /// <summary>
        /// Request for timing.
        /// </summary>
        Timing
    }
}
