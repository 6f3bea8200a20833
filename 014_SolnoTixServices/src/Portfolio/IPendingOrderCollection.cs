/*
 * Extends the base collection for plain pending orders keyed by integer order id. It adds get,
 * contains, remove and predicate counting, plus a bulk update that carries an initial-read flag.
 */
using System;
using SolnoTix.Services.Portfolio.PendingOrders;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Services.Portfolio 
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IPendingOrderCollection :ICollectionBase<PendingOrder> 
    {
        int Count(Func<PendingOrder, bool> predicate);
        PendingOrder Get(int orderId);
        bool Contains(int orderId);
        void Remove(PendingOrder order);
        void UpdatePendingOrders(bool initialRead, PendingOrder[] orders);
    }
}
