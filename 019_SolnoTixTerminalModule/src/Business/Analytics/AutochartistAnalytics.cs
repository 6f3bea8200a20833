/*
 * Analytics event that takes its action and label as given, filed under the Autochartist category
 * on the home screen.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    internal class AutochartistAnalytics : EventAnalytics
    {
        public AutochartistAnalytics(string action, string label) : base(action, label, AnalyticsCategory.Autochartist, AnalyticsScreen.Home)
        {
        }
    }
}
