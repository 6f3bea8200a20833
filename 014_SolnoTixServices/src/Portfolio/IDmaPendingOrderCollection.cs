/*
 * Extends the base collection for DMA pending orders keyed by a string client order id, with a
 * separate lookup by order id. It adds predicate counting, removal, and a bulk update that carries
 * an initial-read flag.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.PendingOrders;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Services.Portfolio 
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IDmaPendingOrderCollection : ICollectionBase<DmaPendingOrder>
    {
        int Count(System.Func<DmaPendingOrder, bool> predicate);
        DmaPendingOrder Get(string clientOrderId);
        bool Contains(string clientOrderId);
        void Remove(DmaPendingOrder order);
        void UpdatePendingOrders(bool initialRead, DmaPendingOrder[] orders);
        DmaPendingOrder GetByOrderId(string orderId);
    }
}
