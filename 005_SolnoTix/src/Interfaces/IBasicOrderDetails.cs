/*
 * Summary of an order or position on one market, keyed by an int OrderId. Attached stop and limit
 * orders come as IAttachedOrderDetailsBase arrays, along with the if-done links. HasAttachedPair
 * checks for a link by id, and KnockoutLevel is the only settable property.
 */
using IxneDor.Interfaces;
using System;

namespace SolnoTix.Interfaces
{
    public interface IBasicOrderDetails : IIdentified
    {
        int OrderId { get; }
        int MarketId { get; }
        string TicketId { get; }
        decimal Amount { get; }
        bool IsBuy { get; }
        bool IsPosition { get; }
        decimal TriggerPrice { get; }
        IAttachedOrderDetailsBase[] StopOrders { get; }
        IAttachedOrderDetailsBase[] LimitOrders { get; }
        IIfDone[] IfDone { get; }
        DateTime LastChangeDate { get; }
        bool HasAttachedPair(int orderId);
        decimal? KnockoutLevel { get; set; }
    }
}
