/*
 * Lets one converter be registered for the given analytics types.
 */
using GoogleAnalytics.Services.Converters;
using System;

namespace GoogleAnalytics.Services
{
    public interface IGoogleAnalyticsProvider
    {
		void RegisterConverter(IGoogleAnalyticsConverter converter, params Type[] types);
    }
}
