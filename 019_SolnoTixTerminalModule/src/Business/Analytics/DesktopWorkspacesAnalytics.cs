/*
 * Trading-platform event with the fixed action "Desktop Workspaces" and a label supplied by the
 * caller.
 */
using SolnoTix.Services.Analytics;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class DesktopWorkspacesAnalytics : TradingPlatformAnalytics
    {
        public DesktopWorkspacesAnalytics(string label) : base("Desktop Workspaces", label)
        {
        }
    }
}
