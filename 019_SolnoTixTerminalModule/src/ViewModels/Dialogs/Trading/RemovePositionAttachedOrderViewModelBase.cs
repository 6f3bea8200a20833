/*
 * Base for dialogs that remove a stop or limit attached to a position. On submit it cancels the
 * position's existing limit and stop orders, then sends a trade update that restates the position
 * at the current price. The update carries an if-done list that each subclass builds through
 * CreateIfDone. The whole submit is timed with a KPI ticket that is stopped on success and aborted
 * in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Notifications;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    /// <summary>
    /// RemovePositionAttachedOrderViewModelBase is the base class for all position based attached order close/remove
    /// </summary>
    public abstract class RemovePositionAttachedOrderViewModelBase : RemoveAttachedOrderViewModel
    {
        /// <summary>
        /// Supplies the KPI ticket that times each submit.
        /// </summary>
        private readonly IKpiMultipleTicketService _kpiMultipleTicketService;

        protected RemovePositionAttachedOrderViewModelBase(OpenPositionBase position, IPriceProvider priceProvider, ITradingApiService tradingApiService, Prism.Events.IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ITerminalMessageVisitor terminalMessageVisitor, IKpiMultipleTicketService kpiMultipleTicketService) : base(priceProvider, tradingApiService, eventAggregator, localizationRegistry, terminalMessageVisitor)
        {
            // The position is fixed at construction, and every request in the submit is built from
            // it.
            Position = position;
            _kpiMultipleTicketService = kpiMultipleTicketService;
        }

        /// <summary>
        /// Gets the position associated to this dialog
        /// </summary>
        protected OpenPositionBase Position { get; private set; }

        /// <summary>
        /// The steps run in order: start the KPI ticket, take a price snapshot, build the update,
        /// cancel the associated orders, send the update, then stop the ticket.
        /// </summary>
        protected override async Task OnSubmitCommand()
        {
            var kpiTicket = _kpiMultipleTicketService.Start(KpiMetric.PositionsClosed);

            // Bid, offer and audit id all come from this one snapshot, so the update carries a
            // consistent quote.
            var price = PriceProvider.GetPrice(Position.MarketId);

            // The update restates the position's market, direction, amount, rollover and order id.
            // Only the if-done list reflects the removal.
            var updatedPosition = new UpdateTradeOrderRequestDTO
            {
                MarketId = Position.MarketId,
                Direction = Position.Direction,
                Quantity = Position.Amount,
                AuditId = price.AuditId,
                AutoRollover = Position.AutoRollover,
                OrderId = Position.OrderId,
                BidPrice = price.Bid,
                OfferPrice = price.Offer,
                IfDone = UpdateIfDoneList(Position.IfDone),
                IsDmaMarket = Position.Market.IsDMA
            };

            try
            {
                // The cancels are awaited one after another. If the first throws, the second
                // cancel and the update are skipped and the error path runs.
                if (Position.HasAssociatedOrders)
                {
                    if (Position.AssociatedOrders.Limit != null)
                    {
                        await TradingApiService.CancelOrder(Position.AssociatedOrders.Limit.OrderId, Position.MarketId, Position.Market.IsDMA);
                    }

                    if (Position.AssociatedOrders.Stop != null)
                    {
                        await TradingApiService.CancelOrder(Position.AssociatedOrders.Stop.OrderId, Position.MarketId, Position.Market.IsDMA);
                    }
                }

                // The KPI ticket is stopped only after the update returns and OnSuccess has
                // handled the result.
                OnSuccess(await TradingApiService.UpdateTrade(updatedPosition));
                _kpiMultipleTicketService.Stop(kpiTicket);
            }
            catch (Exception e)
            {
                // The exception is converted to an error DTO before being reported.
                OnSubmitError(e.ToErrorDTO());
            }
            finally
            {
                // Runs on every path, so a failed or thrown submit still ends the ticket. On
                // success it runs after Stop.
                _kpiMultipleTicketService.Abort(kpiTicket);
            }
        }

        /// <summary>
        /// Updates the list of grouped orders requests to add or modify stop/limit orders on a position
        /// </summary>
        private GatewayIfDoneDTO[] UpdateIfDoneList(IEnumerable<ApiIfDoneDTO> orderPairs)
        {
            // A subclass drops an order pair by returning null, or a pair with neither a limit nor
            // a stop. Only pairs that keep at least one leg are sent, and empty input gives an
            // empty array.
            return orderPairs.Select(CreateIfDone)
                             .Where(dto => dto != null && (dto.Limit != null || dto.Stop != null))
                             .ToArray();
        }

        /// <summary>
        /// Creates the new stop order for an update
        /// </summary>
        protected abstract GatewayIfDoneDTO CreateIfDone(ApiIfDoneDTO orderPair);
    }
}
