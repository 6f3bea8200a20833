/*
 * Holds pending orders keyed by OrderId as an object, with int overloads for callers. After the
 * base OCO update it links each order that has an OcoOrderId with its partner in the same list, so
 * both sides end up marked InOco and pointing at each other. New and update messages are delegated
 * to the shared message factory.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using IxneDor.Comparer;
using SolnoTix.Services.Notifications.Messages;
using Prism.Events;

#pragma warning disable 1591

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class PendingOrderCollection : PendingOrderCollectionBase<PendingOrder>, IPendingOrderCollection
    {
        public PendingOrderCollection(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }

        /// <summary>
        /// Boxing the id calls the base object overload instead of this one.
        /// </summary>
        public PendingOrder Get(int orderId) => Get((object)orderId);

        public bool Contains(int orderId) => Contains((object)orderId);

        protected override void UpdateOcoOrders(List<PendingOrder> orders)
        {
            base.UpdateOcoOrders(orders);

            var ocoOrders = orders
                .Where(e => e.OcoOrderId != null)
                .ToArray();

            foreach (var order in ocoOrders)
            {
                // InOco is set here only when the nested partner object was built from the DTO.
                if (order.OcoOrder != null)
                    order.InOco = true;

                if (order.OcoOrderId != null)
                {
                    var ocoOrder = orders
                        .FirstOrDefault(e => e.OrderId == (int)order.OcoOrderId);

                    // A partner missing from this list leaves the link one-sided.
                    if (ocoOrder == null)
                        continue;

                    ocoOrder.InOco = true;
                    // Points the partner back at this order: order 5 with OcoOrderId 6 makes order
                    // 6 carry OcoOrderId 5 and OcoOrder set to order 5.
                    ocoOrder.OcoOrderId = order.OrderId;
                    ocoOrder.OcoOrder = order;
                }
            }
        }

        protected override Message CreateUpdateOrderMessage(PendingOrder order)
        {
            // The PendingOrder argument selects the factory's PendingOrder overload rather than
            // the DMA one.
            return MessageFactory.CreateUpdateOrderMessage(order);
        }

        protected override Message CreateNewOrderMessage(PendingOrder order)
        {
            return MessageFactory.CreateNewOrderMessage(order);
        }
    }
}
