/*
 * Records adding a market to the watchlist as an "Add Market" event, labelled with the
 * instrument's name and filed under watchlist configurations on the home screen.
 */
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix;
using SolnoTix.Services.Analytics;


namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class AddToWatchlistAnalytics : EventAnalytics
    {
        public AddToWatchlistAnalytics(IInstrumentViewModel model) : base("Add Market", model.Name, AnalyticsCategory.WatchlistConfigurations, AnalyticsScreen.Home)
        {
        }
    }
}
