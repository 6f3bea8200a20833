/*
 * Holds the current list of pending orders and turns each full server refresh into events.
 * UpdatePendingOrders copies the old list, rebuilds it from DTOs, links OCO partners and publishes
 * the whole list as a snapshot. Except on the initial read, it then diffs old against new and
 * publishes per-order placed, modified and removed events, plus trading-activity messages built by
 * MessageFactory. Clear also publishes a snapshot, while the two Remove methods change the list
 * without raising any event.
 */
using System;
using System.Linq;

using IxneDor.Comparer;
using IxneDor.Helpers;
using SolnoTix.Services.Portfolio.BuildMessages;
using SolnoTix.Services.Portfolio.PendingOrders;

namespace SolnoTix.Services.Portfolio
{
    public class PendingOrderCollection : IPendingOrderCollection
    {
        #region Constants/Fields

        /// <summary>
        /// Must be assigned before any non-initial update that finds a new or changed order, since
        /// both message calls go through it.
        /// </summary>
        internal ITradeMessageFactory MessageFactory { get; set; }

        private readonly SolnoTix.TerminalModule.Business.Events.StopLimitOrderChangedEvent _stopLimitOrderChangedEvent;

        private readonly PendingOrdersShapshotChangedEvent _pendingOrdersShapshotChangedEvent;

        private readonly SolnoTix.Services.Events.TradingActivityChangedEvent _tradingActivityChangedEvent;

        private readonly System.Collections.Generic.List<PendingOrder> _pendingOrders =
            new System.Collections.Generic.List<PendingOrder>();

        #endregion

        #region 'Structors

        public PendingOrderCollection(Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator)
        {
            _stopLimitOrderChangedEvent = eventAggregator.GetEvent<SolnoTix.TerminalModule.Business.Events.StopLimitOrderChangedEvent>();
            _pendingOrdersShapshotChangedEvent = eventAggregator.GetEvent<PendingOrdersShapshotChangedEvent>();
            _tradingActivityChangedEvent = eventAggregator.GetEvent<SolnoTix.Services.Events.TradingActivityChangedEvent>();
        }

        #endregion

        public PendingOrder Get(int orderId)
        {
            // Returns the first order with that id, or null when the id is absent.
            return _pendingOrders.FirstOrDefault(p => p.OrderId == orderId);
        }

        public PendingOrder[] ListAll()
        {
            return _pendingOrders.ToArray();
        }

        public bool Contains(int orderId)
        {
            return _pendingOrders.Any(p => p.OrderId == orderId);
        }

        /// <summary>
        /// Matches by OrderId only and removes just the first match; no snapshot event is
        /// published.
        /// </summary>
        public void Remove(SolnoTix.TerminalModule.Business.Services.DataObjects.ApiActiveStopLimitOrderDTO order)
        {
            PendingOrder ctOrder = _pendingOrders.Find(e => e.OrderId == order.OrderId);

            if (ctOrder != null)
            {
                _pendingOrders.Remove(ctOrder);
            }
        }

        /// <summary>
        /// Uses List.Remove, which relies on the type's equality; no event is published.
        /// </summary>
        public void Remove(PendingOrder order)
        {
            _pendingOrders.Remove(order);
        }

        internal void Clear()
        {
            _pendingOrders.Clear();
            RaisePendingOrdersChangedEvent();
        }

        internal void UpdatePendingOrders(bool initialRead,
            SolnoTix.Services.DataObjects.ApiStopLimitOrderDTO[] ordersDto)
        {
            // The old list is copied before clearing because the diff in SendOrdersNotifications
            // needs the prior instances.
            PendingOrder[] previousState = _pendingOrders.ToArray();
            _pendingOrders.Clear();
            _pendingOrders.AddRange(ordersDto.Select(e => new PendingOrder(e)));
            // Partners are linked before publishing so that subscribers already see InOco set.
            SetInOcoFlag();
            RaisePendingOrdersChangedEvent();

            // On the initial load every order would look new, so per-order notifications are
            // skipped; the snapshot above is still published.
            if (!initialRead)
            {
                SendOrdersNotifications(previousState);
            }
        }

        /// <summary>
        /// Every order with a partner id also got a nested partner in its constructor, so each is
        /// marked InOco; the listed partner is then pointed back at this order. Example: A (id 1,
        /// OcoOrderId 2) and B (id 2, OcoOrderId 1) both end up InOco, with B.OcoOrder the listed A
        /// and A.OcoOrder the listed B. A partner missing from the list leaves the nested copy in
        /// place.
        /// </summary>
        private void SetInOcoFlag()
        {
            PendingOrder[] ordersWithOco = _pendingOrders.Where(e => e.OcoOrderId.HasValue).ToArray();

            for (int i = 0; i < ordersWithOco.Length; i++)
            {
                PendingOrder order = ordersWithOco[i];

                // If the order has ContingentOrder -> mark order is inOco
                if (order.OcoOrder != null)
                {
                    order.InOco = true;
                }

                // Find ContingentOrder of this order
                PendingOrder ocoOrder = _pendingOrders.FirstOrDefault(e => e.OrderId == order.OcoOrderId.Value);

                if (ocoOrder != null)
                {
                    // Mark order as inOco
                    ocoOrder.InOco = true;
                    ocoOrder.OcoOrderId = order.OrderId;
                    ocoOrder.OcoOrder = order;
                }
            }
        }

        private void RaisePendingOrdersChangedEvent()
        {
            _pendingOrdersShapshotChangedEvent.Publish(_pendingOrders.ToArray());
        }

        /// <summary>
        /// Shared comparer settings; the invariant compare mode is used for every old-versus-new
        /// order comparison.
        /// </summary>
        private static Configuration _orderConfiguration = new Configuration { CompareMode = CompareMode.Invariant };

        /// <summary>
        /// Diffs by OrderId. Ids only in the old list raise Removed, and ids only in the new list
        /// raise a new-order message followed by Placed. Ids in both lists are compared property by
        /// property, skipping OcoOrder, and raise Modified followed by an update message when
        /// anything differs. When ids are duplicated, the first old match is the one compared.
        /// </summary>
        private void SendOrdersNotifications(PendingOrder[] previousState)
        {
            int[] stateType = previousState.Select(e => e.OrderId).ToArray();
            var currentOrders = _pendingOrders;
            int[] currentOrderIds = currentOrders.Select(e => e.OrderId).ToArray();

            // Notify about removed orders
            foreach (PendingOrder order in previousState.Where(e => !currentOrderIds.Contains(e.OrderId)))
            {
                SendOrderChangedNotification(order, TerminalModule.Business.Events.Arguments.OrderActionType.Removed);
            }

            // Notify about added or updated orders
            foreach (PendingOrder order in currentOrders)
            {
                if (stateType.Contains(order.OrderId))
                {
                    PendingOrder previousOrder = previousState.FirstOrDefault(e => e.OrderId == order.OrderId);

                    var isNotEquals = _orderConfiguration.Compare(typeof(PendingOrder), order, previousOrder); ;

                    if (!isNotEquals.IsEquals)
                    {
                        SendOrderChangedNotification(order, TerminalModule.Business.Events.Arguments.OrderActionType.Modified);
                        RaiseTradingActivity(MessageFactory.CreateUpdateOrderMessage(order));
                    }
                }
                else
                {
                    RaiseTradingActivity(MessageFactory.CreateNewOrderMessage(order));
                     SendOrderChangedNotification(order, TerminalModule.Business.Events.Arguments.OrderActionType.Placed);
                }
            }
        }

        /// <summary>
        /// Messages that the factory returns as null are dropped instead of published.
        /// </summary>
        private void RaiseTradingActivity(SolnoTix.Services.Notifications.Messages.Message message)
        {
            if (message != null)
            {
                _tradingActivityChangedEvent.Publish(message);
            }
        }

        private void SendOrderChangedNotification(PendingOrder order, TerminalModule.Business.Events.Arguments.OrderActionType actionType)
        {
            // Subscribers get only a summary (whether the order has a parent, its type, the action
            // and its side), not the order itself.
            _stopLimitOrderChangedEvent.Publish(new TerminalModule.Business.Events.Arguments.StopLimitOrderChangeEventArgs(order.ParentOrderId.HasValue, order.Type, actionType, order.IsBuy));
        }
    }
}
