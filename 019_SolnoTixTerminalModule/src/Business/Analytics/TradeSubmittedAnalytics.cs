/*
 * Submitted-trade event for the deal-ticket trade screen. The label is "Trade - " plus the result,
 * and the form type is always Market with no OCO model, so the converter uses metrics cm6, cm7 and
 * cm10.
 */
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class TradeSubmittedAnalytics : DealTicketSubmittedAnalytics
    {
        public TradeSubmittedAnalytics(string resultedAction, SingleOrderViewModel model,
            ApiMarketInformationDTO market)
            : base(string.Format("Trade - {0}", resultedAction), AnalyticsScreen.DealTicketTrade,
                  OrderFormType.Market, market, model)
        {
        }
    }
}
