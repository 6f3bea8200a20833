/*
 * Exposes the configured analytics parameters as one name-value collection.
 */
using System.Collections.Specialized;

namespace GoogleAnalytics.Services
{
    public interface IGoogleAnalyticsConfiguration
    {
		NameValueCollection Parameters { get; }
    }
}
