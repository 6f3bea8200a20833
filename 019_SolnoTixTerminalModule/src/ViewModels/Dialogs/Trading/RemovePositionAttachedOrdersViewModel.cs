/*
 * Dialog that removes the attached orders of an open position, with the question naming the
 * position's order id. CreateIfDone maps each if-done pair to a gateway pair. The gateway pair has
 * zero-quantity entries for the limit leg and for any stop leg that is not a knockout stop.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;
using SolnoTix.Services.Performance;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public class RemovePositionAttachedOrdersViewModel : RemovePositionAttachedOrderViewModelBase
    {
        private const string QuestionKey = "AttachedOrders_RemovePositionAttachedOrders_Question";
        public override string Question => GetString(QuestionKey, Position.OrderId);

        public RemovePositionAttachedOrdersViewModel(OpenPositionBase position,
            IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor,
            IKpiMultipleTicketService kpiMultipleTicketService)
            : base(position, priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor, kpiMultipleTicketService)
        {
        }

        protected override GatewayIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair)
        {
            var dto = new GatewayIfDoneDTO();

            // Knockout stops are left out, so they are not sent at quantity 0.
            if (orderPair.Stop != null && !orderPair.Stop.IsKnockoutStop)
            {
                dto.Stop = new GatewayStopLimitOrderDTO
                {
                    OrderId = orderPair.Stop.OrderId,
                    Quantity = 0
                };
            }

            if (orderPair.Limit != null)
            {
                dto.Limit = new GatewayStopLimitOrderDTO
                {
                    OrderId = orderPair.Limit.OrderId,
                    Quantity = 0
                };
            }

            // The pair is returned even when both legs are null, for example when its only stop is
            // a knockout stop.
            return dto;
        }
    }
}
