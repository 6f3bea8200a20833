/*
 * Stores DMA pending orders and adds string lookups by client order id or by exchange order id.
 * All locking is done by the base collection. Trade messages for new and changed orders are built
 * through MessageFactory, so that property must be set before a non-initial update.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Notifications.Messages;
using Prism.Events;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class DmaPendingOrderCollection : PendingOrderCollectionBase<DmaPendingOrder>, IDmaPendingOrderCollection
    {
        public DmaPendingOrderCollection(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }

        /// <summary>
        /// Hides the protected object-keyed Get with a public string version. The key matches
        /// PendingOrderId, which is ClientOrderId, and the result is null when nothing matches.
        /// </summary>
        public new DmaPendingOrder Get(string clientOrderId)
            => base.Get(clientOrderId);

        /// <summary>
        /// Scans by OrderId under the read lock and returns the first match, or null.
        /// </summary>
        public DmaPendingOrder GetByOrderId(string orderId)
            => SafeRead(storage => storage.FirstOrDefault(p => p.OrderId == orderId));

        public new bool Contains(string clientOrderId)
            => base.Contains(clientOrderId);


        protected override Message CreateUpdateOrderMessage(DmaPendingOrder order)
        {
            return MessageFactory.CreateUpdateOrderMessage(order);
        }

        protected override Message CreateNewOrderMessage(DmaPendingOrder order)
        {
            return MessageFactory.CreateNewOrderMessage(order);
        }
    }
}
