/*
 * Event carrying both pending order lists, published by ErrorOrderHandler after removals.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    public class PendingOrdersSnapshotChangedEvent :
        CiPubSubEvent<PendingOrdersSnapshotChangedEventArgs>
    {
    }
}
