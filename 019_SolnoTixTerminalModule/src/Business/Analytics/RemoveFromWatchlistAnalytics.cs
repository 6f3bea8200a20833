/*
 * Records removing a market from the watchlist as a "Remove Market" event, labelled with the
 * instrument's name, under watchlist configurations on the home screen.
 */
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix;
using SolnoTix.Services.Analytics;


namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class RemoveFromWatchlistAnalytics : EventAnalytics
    {
        public RemoveFromWatchlistAnalytics(IInstrumentViewModel model) : base("Remove Market", model.Name, AnalyticsCategory.WatchlistConfigurations, AnalyticsScreen.Home)
        {
        }
    }
}
