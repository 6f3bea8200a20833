/*
 * Routes order updates by status: cancellations go to the cancel handler, failures to the error
 * handler, and every other status is treated as handled with no action. The InjectType attributes
 * choose the concrete handler for each constructor parameter.
 */
using IxneDor;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio.OrderHandlers
{
    public class OrderHandler : IOrderHandler
    {
        private readonly IOrderHandler _errorOrderHandler;
        private readonly IOrderHandler _cancelOrderHandler;

        public OrderHandler(
            [InjectType(typeof(ErrorOrderHandler))] IOrderHandler errorOrderHandler,
            [InjectType(typeof(CancelOrderHandler))] IOrderHandler cancelOrderHandler)
        {
            _errorOrderHandler = errorOrderHandler;
            _cancelOrderHandler = cancelOrderHandler;
        }

        public bool Process(OrderDTO order)
        {
            switch (order.Status)
            {
                case OrderStatus.Cancelled:
                    // The cancel handler records trade cancellations on positions and sends other
                    // cancelled orders to the error path.
                    return _cancelOrderHandler.Process(order);

                case OrderStatus.Rejected:
                // Rejected, red-card and suspended orders are all removed from the pending list
                // the same way.
                case OrderStatus.RedCard:
                case OrderStatus.Suspended:
                    return _errorOrderHandler.Process(order);

                default:
                    // Statuses not listed return true without touching any collection.
                    return true;
            }
        }

        public bool Process(DmaOrderDTO order)
        {
            switch (order.OrderStatus)
            {
                // PendingCancel needs no action until the cancel is confirmed.
                case DmaOrderStatus.PendingCancel:
                    return true;

                case DmaOrderStatus.Canceled:
                    return _cancelOrderHandler.Process(order);

                case DmaOrderStatus.Rejected:
                case DmaOrderStatus.Expired:
                    // Expired DMA orders are removed exactly like rejected ones.
                    return _errorOrderHandler.Process(order);

                default:
                    // Any DMA status not listed is treated as handled.
                    return true;
            }
        }
    }
}
