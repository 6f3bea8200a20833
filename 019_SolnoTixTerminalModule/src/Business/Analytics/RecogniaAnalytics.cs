/*
 * Analytics event that takes its action and label as given, filed under the Recognia category on
 * the home screen.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    internal class RecogniaAnalytics : EventAnalytics
    {
        public RecogniaAnalytics(string action, string label) : base(action, label, AnalyticsCategory.Recognia, AnalyticsScreen.Home)
        {
        }
    }
}
