/*
 * Carries snapshots of both regular and DMA pending orders together.
 */
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    public class PendingOrdersSnapshotChangedEventArgs
    {
        public PendingOrder[] PendingOrders { get; set; }
        public DmaPendingOrder[] DmaPendingOrders { get; set; }
    }
}
