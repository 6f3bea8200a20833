/*
 * Declares a disposable factory for notification messages. Close, new and update trade messages
 * are built from an open position together with an array of already accepted messages. New and
 * update order messages have overloads for plain and DMA pending orders.
 */
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using System;


namespace SolnoTix.Services.Portfolio.BuildMessages
{
    public interface ITradeMessageFactory : IDisposable
    {
        Message CreateCloseTradeMessage(OpenPosition position, Message[] acceptedMessages);
        Message CreateNewTradeMessage(OpenPosition position, Message[] acceptedMessages);
        Message CreateUpdateTradeMessage(OpenPosition position, Message[] acceptedMessages);

        Message CreateNewOrderMessage(PendingOrder order);
        Message CreateNewOrderMessage(DmaPendingOrder order);
        Message CreateUpdateOrderMessage(PendingOrder order);
        Message CreateUpdateOrderMessage(DmaPendingOrder order);
    }
}
