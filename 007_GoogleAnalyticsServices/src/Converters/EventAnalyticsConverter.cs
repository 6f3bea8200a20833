/*
 * Maps an event analytics object to hit fields: its category name goes under ec, the action under
 * ea, the label under el and the screen name under dp.
 */
using System;
using System.Collections.Specialized;

namespace GoogleAnalytics.Services.Converters
{
    using SolnoTix.Services.Analytics;

    public class EventAnalyticsConverter<T> : GoogleAnalyticsConverter<T>
        where T : EventAnalytics
    {
        protected override NameValueCollection ConvertTyped(T analytics)
        {
            return new NameValueCollection()
                {
                    {"ec", analytics.Category.Name},
                    {"ea", analytics.Action},
                    {"el", analytics.Label},
                    { "dp", analytics.Screen.Name }
                };
        }
    }
}
