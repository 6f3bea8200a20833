/*
 * Holds a list of pending orders behind a reader-writer lock. UpdatePendingOrders replaces the
 * whole list with a server snapshot. Unless it is the initial read, it then compares the old and
 * new lists and publishes stop/limit change events and trading activity messages. Subclasses
 * supply the message builders and can adjust the list through UpdateOcoOrders before the
 * notifications go out. Reads run through SafeRead and edits through SafeWrite, so every access to
 * the list holds _lock.
 */
using IxneDor.Collections;
using IxneDor.Comparer;
using GALVENO.Services;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio.BuildMessages;
using log4net;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Configuration = IxneDor.Comparer.Configuration;

namespace SolnoTix.Services.Portfolio.PendingOrders
{
    public abstract class PendingOrderCollectionBase<TOrder> : IDisposable
        where TOrder : IPendingOrder
    {
        /// <summary>
        /// Read or changed only while _lock is held.
        /// </summary>
        private readonly List<TOrder> _orders;
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();
        /// <summary>
        /// Decides whether an order still present in the new snapshot has changed since the
        /// previous one.
        /// </summary>
        private readonly Configuration _orderConfiguration = new Configuration { CompareMode = CompareMode.Auto };
        private readonly StopLimitOrderChangedEvent _stopLimitOrderChangedEvent;
        private readonly TradingActivityChangedEvent _tradingActivityChangedEvent;


        /// <summary>
        /// Set from outside; the subclasses build their messages with it during non-initial
        /// updates.
        /// </summary>
        public ITradeMessageFactory MessageFactory { get; set; }

        protected PendingOrderCollectionBase(IEventAggregator eventAggregator)
        {
            _orders = new List<TOrder>();
            _stopLimitOrderChangedEvent = eventAggregator.GetEvent<StopLimitOrderChangedEvent>();
            _tradingActivityChangedEvent = eventAggregator.GetEvent<TradingActivityChangedEvent>();
        }

        public int Count(Func<TOrder, bool> predicate)
            => SafeRead(storage => storage.Count(predicate));

        public TOrder[] ListAll(Func<TOrder, bool> predicate)
            => SafeRead(storage => storage.Where(predicate).ToArray());

        public TOrder[] ListAll() => SafeRead(storage => storage.ToArray());

        public void Remove(object pendingOrderId)
            => SafeWrite(
                storage =>
                {
                    // Compares with object.Equals, so string or boxed ids match by value. An
                    // unknown id leaves the list as it is.
                    var currentOrder = storage.Find(order => Equals(order.PendingOrderId, pendingOrderId));
                    if (currentOrder != null)
                    {
                        storage.Remove(currentOrder);
                    }
                });

        public void Remove(TOrder order)
            => SafeWrite(storage => { storage.Remove(order); });

        public void Clear()
            => SafeWrite(storage => { storage.Clear(); });

        /// <summary>
        /// The events are published while the write lock is still held. A handler that calls back
        /// into this collection on the same thread would try to take _lock again, and the lock does
        /// not allow that.
        /// </summary>
        public void UpdatePendingOrders(bool initialRead,
                                        TOrder[] orders)
        {
            _lock.EnterWriteLock();

            try
            {
                // Copies the old contents before clearing them; the diff below needs them.
                var oldOrders = _orders.ToArray();
                _orders.Clear();

                if (!orders.IsEmpty())
                {
                    _orders.AddRange(orders);
                }

                // Runs before the notifications, so subclass changes to the list are part of what
                // gets compared.
                UpdateOcoOrders(_orders);

                if (!initialRead)
                {
                    SendOrdersNotifications(oldOrders);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the lock only for an explicit Dispose, not from a finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            _lock.Dispose();
        }
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        protected T SafeRead<T>(Func<List<TOrder>, T> func)
        {
            _lock.EnterReadLock();

            try
            {
                return func(_orders);
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        protected abstract Message CreateUpdateOrderMessage(TOrder order);
        protected abstract Message CreateNewOrderMessage(TOrder order);


        private void SafeWrite(Action<List<TOrder>> action)
        {
            _lock.EnterWriteLock();

            try
            {
                action(_orders);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        protected virtual void UpdateOcoOrders(List<TOrder> orders)
        {
        }

        /// <summary>
        /// Compares by PendingOrderId and reports removed orders first. Then each current order is
        /// either new (Placed plus a new-order message), equal to its old copy (skipped), or
        /// modified. For example, old {A,B} and new {B',C} give: A Removed, C Placed, and B
        /// Modified if B' differs from B.
        /// </summary>
        private void SendOrdersNotifications(TOrder[] previousState)
        {
            var oldOrders = previousState.Select(e => e.PendingOrderId).ToArray();
            var currentState = _orders;
            var currentOrders = currentState.Select(e => e.PendingOrderId).ToArray();

            foreach (var order in previousState.Where(e => !currentOrders.Contains(e.PendingOrderId)))
            {
                SendOrderChangedNotification(order, StopLimitOrderActionType.Removed);
            }

            foreach (var order in currentState)
            {
                if (!oldOrders.Contains(order.PendingOrderId))
                {
                    // new order notification
                    RaiseTradingActivity(CreateNewOrderMessage(order));
                    SendOrderChangedNotification(order, StopLimitOrderActionType.Placed);
                    continue;
                }

                var orderFromPrevState = previousState.FirstOrDefault(e => Equals(e.PendingOrderId, order.PendingOrderId));
                // The comparer skips members marked IgnoreCompare, so only relevant changes raise
                // Modified.
                if (_orderConfiguration.Compare(typeof(TOrder), order, orderFromPrevState).IsEquals)
                {
                    continue;
                }

                // update existing
                SendOrderChangedNotification(order, StopLimitOrderActionType.Modified);
                RaiseTradingActivity(CreateUpdateOrderMessage(order));
            }
        }

        protected bool Contains(object pendingOrderId)
            => SafeRead(storage => storage.Any(order => Equals(order.PendingOrderId, pendingOrderId)));

        protected TOrder Get(object pendingOrderId)
            => SafeRead(storage => storage.FirstOrDefault(order => Equals(order.PendingOrderId, pendingOrderId)));

        /// <summary>
        /// A subclass may return null for an order that needs no message; nothing is published
        /// then.
        /// </summary>
        private void RaiseTradingActivity(Message message)
        {
            if (message != null)
            {
                _tradingActivityChangedEvent.Publish(message);
            }
        }

        private void SendOrderChangedNotification(TOrder order,
                                                  StopLimitOrderActionType actionType)
        {
            // Subscribers get only the order's kind, direction and parent flag, not the order
            // itself.
            _stopLimitOrderChangedEvent.Publish(
                new StopLimitOrderChangeEventArgs(order.HasParentOrder, order.Type, actionType, order.IsBuy));
        }
    }
}
