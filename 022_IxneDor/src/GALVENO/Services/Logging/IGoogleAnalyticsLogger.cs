namespace GALVENO.Services.Logging
{
    /// <summary>
    /// The named logger of the GoogleAnalytics classes.
    /// </summary>
    public interface IGoogleAnalyticsLogger : INamedLogger
    {
    }
}
