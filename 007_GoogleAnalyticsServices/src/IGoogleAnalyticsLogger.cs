namespace GoogleAnalytics.Services
{
    using IxneDor.Logging;

    /// <summary>
    /// The log of the analytics classes.
    /// </summary>
    public interface IGoogleAnalyticsLogger : ILogger
    {
    }
}
