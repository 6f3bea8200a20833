/*
 * "Opened" event under research on the news screen, labelled with the origin's name. The
 * parameters overload only passes on the given MarketOrderParameters' Origin.
 */
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class NewsOpenAnalytics : EventAnalytics
    {
        public NewsOpenAnalytics(MarketOrderParameters parameter) : this(parameter.Origin)
        {

        }

        public NewsOpenAnalytics(Origin origin) : base("Opened", origin.OriginName(), AnalyticsCategory.Research, AnalyticsScreen.News)
        {
        }     
    }
}
