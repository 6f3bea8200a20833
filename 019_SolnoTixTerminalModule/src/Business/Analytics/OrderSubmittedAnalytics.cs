/*
 * Submitted-order event for the deal-ticket order screen. The label is "Order - " plus the result,
 * so "Placed" becomes "Order - Placed". The form type is Oco when an OCO model is given and Amend
 * otherwise, which selects the non-market metric indices in the converter.
 */
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.Business.Analytics
{
    public class OrderSubmittedAnalytics : DealTicketSubmittedAnalytics
    {
        public OrderSubmittedAnalytics(string resultedAction, ApiMarketInformationDTO market, SingleOrderViewModel model,
            SingleOrderViewModel ocoModel = null)
            : base(string.Format("Order - {0}", resultedAction), AnalyticsScreen.DealTicketOrder,
                ocoModel == null ? OrderFormType.Amend : OrderFormType.Oco, market, model, ocoModel)
        {
        }
    }
}
