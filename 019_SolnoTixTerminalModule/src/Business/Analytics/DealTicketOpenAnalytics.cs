/*
 * Deal-ticket "Opened" event labelled with the origin's name. The parameters overload only passes
 * on the Origin of the given MarketOrderParameters.
 */
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class DealTicketOpenAnalytics : EventAnalytics
    {
        public DealTicketOpenAnalytics(MarketOrderParameters parameters) : this(parameters.Origin)
        {
            
        }

        public DealTicketOpenAnalytics(Origin origin) : base("Opened", origin.OriginName(), AnalyticsCategory.DealTicket, AnalyticsScreen.DealTicket)
        {
        }     
    }
}
