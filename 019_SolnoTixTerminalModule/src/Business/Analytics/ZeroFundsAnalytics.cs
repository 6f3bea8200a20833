/*
 * Zero-funds account funding event that uses the given action as both action and label on the home
 * screen.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class ZeroFundsAnalytics : EventAnalytics
    {
        public ZeroFundsAnalytics(string action)
            : base(action, action, AnalyticsCategory.ZeroFundsAccountFunding, AnalyticsScreen.Home)
        {
        }
    }
}
