/*
 * Dialog that removes every attached order from a pending order, with the question naming the
 * pending order's id. Each if-done pair becomes a pair of zero-quantity entries for whichever of
 * its stop and limit legs exist.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public class RemovePendingOrderAttachedOrdersViewModel : RemovePendingOrderAttachedOrderViewModelBase
    {
        private const string QuestionKey = "AttachedOrders_RemovePendingOrderAttachedOrders_Question";
        public override string Question => GetString(QuestionKey, Order.OrderId);

        public RemovePendingOrderAttachedOrdersViewModel(PendingOrder order,
            IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor,
            IKpiMultipleTicketService kpiMultipleTicketService,
            IMarketsService marketsService)
            : base(order, priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor, kpiMultipleTicketService, marketsService)
        {
        }

        /// <summary>
        /// Example: a pair with stop 5 and limit 6 gives stop 5 and limit 6 at quantity 0, and a
        /// pair with only limit 6 gives just that leg.
        /// </summary>
        protected override ApiIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair)
        {
            var dto = new ApiIfDoneDTO();

            if (orderPair.Stop != null)
            {
                dto.Stop = new ApiStopLimitOrderDTO
                {
                    OrderId = orderPair.Stop.OrderId,
                    Quantity = 0
                };
            }

            if (orderPair.Limit != null)
            {
                dto.Limit = new ApiStopLimitOrderDTO
                {
                    OrderId = orderPair.Limit.OrderId,
                    Quantity = 0
                };
            }

            // A pair with neither leg yields null, which the base class filters out of the if-done
            // list.
            return (dto.Stop == null) && (dto.Limit == null) ? null : dto;
        }
    }
}
