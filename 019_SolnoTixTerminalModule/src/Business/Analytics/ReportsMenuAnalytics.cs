/*
 * Reports event that uses the same text as both action and label, on the home screen.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class ReportsMenuAnalytics : EventAnalytics
    {
        public ReportsMenuAnalytics(string label)
            : base(label, label, AnalyticsCategory.Reports, AnalyticsScreen.Home)
        {
        }
    }
}
