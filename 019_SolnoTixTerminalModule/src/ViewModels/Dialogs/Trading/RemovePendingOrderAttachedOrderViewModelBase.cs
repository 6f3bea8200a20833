/*
 * Removes attached orders from a pending order by sending an order update. The update repeats the
 * order's current fields with the latest prices and an if-done list built by the subclass. On
 * submit, a KPI ticket for ExitTrade is started, and the request is built, sent, and its response
 * passed to OnSuccess. Exceptions are converted to an error DTO and reported, and the ticket is
 * aborted in the finally block on every path.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers;
using System;
using System.Linq;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public abstract class RemovePendingOrderAttachedOrderViewModelBase : RemoveAttachedOrderViewModel
    {
        protected PendingOrder Order { get; }

        private readonly IKpiMultipleTicketService _kpiMultipleTicketService;
        private readonly IMarketsService _marketsService;

        protected RemovePendingOrderAttachedOrderViewModelBase(
            PendingOrder order,
            IPriceProvider priceProvider,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ITerminalMessageVisitor terminalMessageVisitor,
            IKpiMultipleTicketService kpiMultipleTicketService,
            IMarketsService marketsService)
            : base(priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor)
        {
            _kpiMultipleTicketService = kpiMultipleTicketService;
            Order = order;
            _marketsService = marketsService;
        }

        protected override async Task OnSubmitCommand()
        {
            var ticket = _kpiMultipleTicketService.Start(KpiMetric.ExitTrade);

            // The bid, offer and audit id of the request come from this price snapshot, taken at
            // submit time.
            var prices = PriceProvider.GetPrice(Order.MarketId);
            var market = _marketsService.GetMarket(Order.MarketId);

            // Apart from the prices and the if-done list, the values come from the order
            // unchanged, and AutoRollover is always true.
            var editDTO = new UpdateStopLimitOrderRequestDTO
            {
                OrderId = Order.OrderId,
                Applicability = Order.Applicability,
                Direction = Order.IsBuy ? SolnoTix.Enums.OrderDirection.Buy : SolnoTix.Enums.OrderDirection.Sell,
                TriggerPrice = Order.TriggerPrice,
                BidPrice = prices.Bid,
                Quantity = Order.Amount,
                AuditId = prices.AuditId,
                OfferPrice = prices.Offer,
                MarketId = Order.MarketId,
                AutoRollover = true,
                ExpiryDateTimeUTC = Order.ExpiryDate,
                IfDone = UpdateIfDoneList(Order.IfDone),
                IsDmaMarket = market.IsDMA
            };

            try
            {
                var response = await TradingApiService.UpdateOrder(editDTO);
                OnSuccess(response);
                // Reached only when the update call and OnSuccess both complete without throwing.
                _kpiMultipleTicketService.Stop(ticket);
            }
            catch (Exception ex)
            {
                OnSubmitError(ex.ToErrorDTO());
            }
            finally
            {
                // Runs after Stop on success as well as after an error.
                _kpiMultipleTicketService.Abort(ticket);
            }
        }

        private ApiIfDoneDTO[] UpdateIfDoneList(System.Collections.Generic.IEnumerable<ApiIfDoneDTO> orderPairs)
        {
            // Maps each pair through the subclass and drops the nulls. For example, three pairs of
            // which one matches nothing give an array of two.
            return orderPairs.Select(CreateIfDone).Where(dto => dto != null).ToArray();
        }

        protected abstract ApiIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair);
    }
}
