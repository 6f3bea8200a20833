/*
 * Research event that uses one text as both action and label on the home screen. The UrlInfo
 * overload takes that text from the info's Title.
 */
using IxneDor.Core;
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class ResearchMenuAnalytics : EventAnalytics
    {
        public ResearchMenuAnalytics(UrlInfo info) : this(info.Title)
        {
        }

        public ResearchMenuAnalytics(string label) : base(label, label, AnalyticsCategory.Research, AnalyticsScreen.Home)
        {
        }
    }
}
