/*
 * Fixed "Market Analysis Opened" action and label, filed under market analysis on the home screen.
 * The UrlInfo overload builds the same event as the parameterless one.
 */
using IxneDor.Core;
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class MarketAnalysisAnalytics : EventAnalytics
    {
        public MarketAnalysisAnalytics() : base("Market Analysis Opened", "Market Analysis Opened", AnalyticsCategory.MarketAnalysis, AnalyticsScreen.Home)
        {
        }

        public MarketAnalysisAnalytics(UrlInfo info) : this()
        {
        }
    }
}
