/*
 * Turns an AlertAnalytics event into name/value pairs. It writes the alert-specific
 * custom-dimension keys first, then appends whatever the base event converter produces.
 */
using System.Collections.Specialized;
using IxneDor.Helpers;
using GoogleAnalytics.Services.Converters;

namespace SolnoTix.TerminalModule.Business.Analytics.Converters
{
    public class AlertAnalyticsConverter : EventAnalyticsConverter<AlertAnalytics>
    {
        protected override NameValueCollection ConvertTyped(AlertAnalytics analytics)
        {
            var data = new NameValueCollection();

            data["cd9"] = analytics.CreateDate.ToShortTimeString();
            data["cd11"] = analytics.MarketName;
            data["cd27"] = EnumHelper.GetDescription(analytics.Applicability);
            data["cd21"] = EnumHelper.GetDescription(analytics.Direction);
            
            // NameValueCollection.Add appends values for keys already present rather than
            // replacing them, so a key set above and by the base would end up holding both values,
            // comma-joined.
            data.Add(base.ConvertTyped(analytics));

            return data;
        }
    }
}
