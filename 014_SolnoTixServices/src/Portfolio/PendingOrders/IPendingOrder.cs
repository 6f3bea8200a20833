/*
 * Exposes a pending order's type, buy direction, parent-order flag and an id typed as object.
 */
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Portfolio.PendingOrders {
    public interface IPendingOrder {

        bool HasParentOrder { get; }
        OrderType Type { get; }
        bool IsBuy { get; }
        object PendingOrderId { get; }
    }
}
