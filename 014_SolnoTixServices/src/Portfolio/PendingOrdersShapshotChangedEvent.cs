using Microsoft.Practices.Prism.Events;
using SolnoTix.Services.Portfolio.PendingOrders;

namespace SolnoTix.Services.Portfolio
{
    /// <summary>
    /// Published with the full current array of pending orders after every change.
    /// </summary>
    public class PendingOrdersShapshotChangedEvent : CompositePresentationEvent<PendingOrder[]>
    {
    }
}
