/*
 * Handles cancelled orders: a trade cancellation is recorded on the open positions and reported as
 * handled, while any other cancelled order goes through the base class, which removes the pending
 * order and publishes the delete and snapshot events.
 */
using SolnoTix.Services.Enums;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;

namespace SolnoTix.Services.Portfolio.OrderHandlers
{
    public class CancelOrderHandler : ErrorOrderHandler
    {
        private readonly IOpenPositionCollection _positions;

        public CancelOrderHandler(
            IMarketsService marketsService,
            IEventAggregator eventAggregator,
            IPendingOrderCollection orders,
            IDmaPendingOrderCollection dmaOrders,
            IOpenPositionCollection positions)
            : base(marketsService, eventAggregator, orders, dmaOrders)
        {
            _positions = positions;
        }

        public override bool Process(OrderDTO order)
        {
            if (order.Type == OrderType.Trade)
            {
                // Trade cancellations bypass the base removal and events and always return true.
                _positions.AddCancellation(order);
                return true;
            }

            return base.Process(order);
        }
    }
}
