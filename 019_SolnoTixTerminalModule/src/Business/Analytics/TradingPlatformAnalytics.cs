/*
 * Base for trading-platform events on the home screen. DesktopWorkspacesAnalytics and
 * MenuModeAnalytics fix the action, and their callers supply the label.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class TradingPlatformAnalytics : EventAnalytics
    {
        public TradingPlatformAnalytics(string action, string label) : base(action, label, AnalyticsCategory.TradingPlatform, AnalyticsScreen.Home)
        {
        }
    }
}
