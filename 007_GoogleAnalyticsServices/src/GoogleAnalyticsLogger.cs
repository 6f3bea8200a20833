/*
 * A logger that passes the fixed name GoogleAnalytics to its base logger.
 */
namespace GoogleAnalytics.Services
{
    using GALVENO.Services.Logging;

    public class GoogleAnalyticsLogger : LoggerBase, IGoogleAnalyticsLogger
    {
        public GoogleAnalyticsLogger()
            : base("GoogleAnalytics")
        {
        }
    }
}
