/*
 * Trading-platform event with the fixed action "Customize" and a label supplied by the caller.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class MenuModeAnalytics : TradingPlatformAnalytics
    {
        public MenuModeAnalytics(string label) : base("Customize", label)
        {
        }
    }
}
