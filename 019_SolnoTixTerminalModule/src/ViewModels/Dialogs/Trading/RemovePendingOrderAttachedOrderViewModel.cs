/*
 * Dialog that removes a single attached stop or limit order, identified by its id, from a pending
 * order. The base class calls CreateIfDone for each if-done pair of the order and drops the pairs
 * for which it returns null.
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
    public class RemovePendingOrderAttachedOrderViewModel : RemovePendingOrderAttachedOrderViewModelBase
    {
        /// <summary>
        /// Id of the attached order to remove; it is also shown in the question.
        /// </summary>
        private readonly int _attachedOrderId;

        private const string QuestionKey = "AttachedOrders_RemovePendingOrderAttachedOrder_Question";
        public override string Question => GetString(QuestionKey, _attachedOrderId);

        public RemovePendingOrderAttachedOrderViewModel(int attachedOrderId,
            PendingOrder order,
            IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor,
            IKpiMultipleTicketService kpiMultipleTicketService,
            IMarketsService marketsService)
            : base(order, priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor, kpiMultipleTicketService, marketsService)
        {
            _attachedOrderId = attachedOrderId;
        }

        /// <summary>
        /// Only a leg whose id equals _attachedOrderId is copied, with quantity 0, and the other
        /// leg stays null. Example: a pair with stop 7 and limit 8 and an attached id of 8 gives a
        /// pair with only limit 8 at quantity 0.
        /// </summary>
        protected override ApiIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair)
        {
            var dto = new ApiIfDoneDTO();

            if ((orderPair.Stop != null) && (orderPair.Stop.OrderId == _attachedOrderId))
            {
                dto.Stop = new ApiStopLimitOrderDTO
                {
                    OrderId = _attachedOrderId,
                    Quantity = 0
                };
            }

            if ((orderPair.Limit != null) && (orderPair.Limit.OrderId == _attachedOrderId))
            {
                dto.Limit = new ApiStopLimitOrderDTO
                {
                    OrderId = _attachedOrderId,
                    Quantity = 0
                };
            }

            // Null when neither leg matched, for example the same pair with an attached id of 9.
            return (dto.Stop == null) && (dto.Limit == null) ? null : dto;
        }
    }
}
