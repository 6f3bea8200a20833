/*
 * Turns a ChartAnalytics event into name/value pairs. It writes the chart name, period, chart type
 * and options under custom-dimension keys, then appends the base event converter's fields.
 */
using System.Collections.Specialized;
using IxneDor.Helpers;
using SolnoTix.UI.ViewModels.InstrumentChart;
using GoogleAnalytics.Services.Converters;

namespace SolnoTix.TerminalModule.Business.Analytics.Converters
{
    public class ChartAnalyticsConverter : EventAnalyticsConverter<ChartAnalytics>
    {
        protected override NameValueCollection ConvertTyped(ChartAnalytics analytics)
        {
            var data = new NameValueCollection();

            data["cd34"] = analytics.Name;
            data["cd35"] = analytics.Period.GetDescription();
            data["cd36"] = analytics.ChartType.GetDescription();
            // ChartOptions is sent as it stands, while period and chart type go through their enum
            // descriptions.
            data["cd37"] = analytics.ChartOptions;

            data.Add(base.ConvertTyped(analytics));

            return data;
        }
    }
}
