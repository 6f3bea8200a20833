/*
 * Removes a pending or DMA pending order that failed or was cancelled and tells listeners. It
 * publishes a delete message on TradingActivityChangedEvent, removes the order, then publishes a
 * snapshot of both remaining order lists. It returns true only for a cancelled status; an order
 * not held in the collection returns false and publishes nothing.
 */
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;

namespace SolnoTix.Services.Portfolio.OrderHandlers
{
    public class ErrorOrderHandler : IOrderHandler
    {
        private readonly IMarketsService _marketsService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPendingOrderCollection _orders;
        private readonly IDmaPendingOrderCollection _dmaOrders;

        public ErrorOrderHandler(
            IMarketsService marketsService,
            IEventAggregator eventAggregator,
            IPendingOrderCollection orders,
            IDmaPendingOrderCollection dmaOrders)
        {
            _marketsService = marketsService;
            _eventAggregator = eventAggregator;
            _orders = orders;
            _dmaOrders = dmaOrders;
        }

        public virtual bool Process(OrderDTO order)
        {
            // The stored order, not the DTO, is used for the message; the DTO supplies only id,
            // market and status.
            var currentOrder = _orders.Get(order.OrderId);

            if (currentOrder == null)
                return false;

            var market = _marketsService.GetMarket(order.MarketId);
            // The message is built from the stored order before it is removed.
            RaiseTradingActivityChanged(market.IsKnockout
                ? new KnockoutDeleteOrderMessage(currentOrder, market)
                : new DeleteOrderMessage(currentOrder, market));

            // Removal comes before the snapshot so the published lists no longer contain this
            // order.
            _orders.Remove(currentOrder);

            RaisePendingOrdersChangedEvent();

            // A rejected order is still removed but yields false.
            return order.Status == OrderStatus.Cancelled;
        }

        public virtual bool Process(DmaOrderDTO order)
        {
            var currentOrder = _dmaOrders.GetByOrderId(order.OrderId);

            if (currentOrder == null)
                return false;

            var market = _marketsService.GetMarket(order.MarketId);
            // DMA deletions always use the plain delete message, whatever the market.
            RaiseTradingActivityChanged(new DeleteOrderMessage(currentOrder, market));

            _dmaOrders.Remove(currentOrder);

            RaisePendingOrdersChangedEvent();

            // Only Canceled counts; Rejected and Expired report false after removal.
            return order.OrderStatus == DmaOrderStatus.Canceled;
        }

        private void RaiseTradingActivityChanged(Message message)
        {
            _eventAggregator
                .GetEvent<TradingActivityChangedEvent>()
                .Publish(message);
        }

        private void RaisePendingOrdersChangedEvent()
        {
            // Each removal republishes both lists, so listeners receive the full current set of
            // pending and DMA pending orders.
            var eventArgs = new PendingOrdersSnapshotChangedEventArgs
            {
                PendingOrders = _orders.ListAll(),
                DmaPendingOrders = _dmaOrders.ListAll(),
            };

            _eventAggregator
                .GetEvent<PendingOrdersSnapshotChangedEvent>()
                .Publish(eventArgs);
        }
    }
}
