/*
 * Manages indicator orders: adds buy or sell orders at a trigger value for a frame, removes them
 * by order id, lists them all, and raises an event on changes.
 */
using System;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public interface IIndicatorOrderManager
    {
        event EventHandler CollectionChanged;
        void AddOrder(bool isBuy, decimal triggerValue, Guid frameId);  
        void Remove(Guid orderId);
        IndicatorOrder[] ListAll();
    }
}
