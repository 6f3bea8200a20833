/*
 * Read-only order or position details keyed by a string OrderId plus ClientOrderId. Unlike
 * IBasicOrderDetails, it carries no attached orders.
 */
using System;
using IxneDor.Interfaces;

namespace SolnoTix.Interfaces
{
    public interface IBasicDmaOrderDetails : IIdentified
    {
        string ClientOrderId { get; }
        int MarketId { get; }
        string OrderId { get; }
        decimal Amount { get; }
        bool IsBuy { get; }
        bool IsPosition { get; }
        decimal TriggerPrice { get; }
        DateTime LastChangeDate { get; }
    }
}
