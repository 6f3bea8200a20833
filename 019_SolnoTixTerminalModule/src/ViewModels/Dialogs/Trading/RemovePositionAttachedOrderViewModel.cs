/*
 * Builds a confirmation dialog model for dropping one attached order from an open position. It
 * keeps the attached order's id, shows a localized question that includes that id, and overrides
 * CreateIfDone so that only the stop or limit leg carrying that id is put into a gateway request
 * with its quantity set to zero.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public class RemovePositionAttachedOrderViewModel : RemovePositionAttachedOrderViewModelBase
    {
        /// <summary>
        /// The id is used both in the question text and to pick which leg of the order pair goes
        /// into the request.
        /// </summary>
        private readonly int _attachedOrderId;

        private const string QuestionKey = "AttachedOrders_RemovePendingOrderAttachedOrder_Question";
        public override string Question
        {
            get { return GetString(QuestionKey, _attachedOrderId); }
        }

        public RemovePositionAttachedOrderViewModel(
            int attachedOrderId,
            OpenPositionBase position,
            IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor,
            IKpiMultipleTicketService kpiMultipleTicketService)
            : base(position, priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor, kpiMultipleTicketService)
        {
            _attachedOrderId = attachedOrderId;
        }

        /// <summary>
        /// A leg whose id differs is left null in the result, so only the matching leg is sent,
        /// with zero quantity.
        /// </summary>
        protected override GatewayIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair)
        {
            var result = new GatewayIfDoneDTO();

            // Both legs are checked on their own, so if the stop and the limit share the id, both
            // are set.
            if (orderPair.Stop != null && orderPair.Stop.OrderId == _attachedOrderId)
            {
                result.Stop = new GatewayStopLimitOrderDTO
                {
                    OrderId = _attachedOrderId,
                    Quantity = new decimal(0),
                };
            }
            if (orderPair.Limit != null && orderPair.Limit.OrderId == _attachedOrderId)
            {
                result.Limit = new GatewayStopLimitOrderDTO
                {
                    OrderId = _attachedOrderId,
                    Quantity = new decimal(0)
                };
            }

            if (result.Stop != null || result.Limit != null)
            {
                return result;
            }

            // Null means the id matched neither leg, e.g. id 7 with stop 5 and limit 6.
            return null;
        }
    }
}
