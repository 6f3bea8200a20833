/*
 * Pub/sub event describing a stop or limit order change: buy or sell side, whether it is an
 * attached order, the order type and the action. All four values are fixed at construction. The
 * second constructor converts another action enum by name. Every value it receives must have a
 * StopLimitOrderActionType member of the same name, or Enum.Parse throws ArgumentException.
 */
using System;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.Events
{
    public class StopLimitOrderChangedEvent : CiPubSubEvent<StopLimitOrderChangeEventArgs>
    {
    }

    public class StopLimitOrderChangeEventArgs : EventArgs
    {
        public bool IsBuy { get; }

        public bool IsAttachedOrder { get; }

        public OrderType OrderType { get; }

        public StopLimitOrderActionType ActionType { get; }

        public StopLimitOrderChangeEventArgs(bool isAttachedOrder, OrderType orderType, StopLimitOrderActionType actionType, bool isBuy)
        {
            IsBuy = isBuy;
            ActionType = actionType;
            OrderType = orderType;
            IsAttachedOrder = isAttachedOrder;
        }

        /// <summary>
        /// Takes the order handlers' action type; its Placed, Modified and Removed map by name onto
        /// StopLimitOrderActionType.
        /// </summary>
        public StopLimitOrderChangeEventArgs(bool isAttachedOrder, OrderType orderType, SolnoTix.TerminalModule.Business.Events.Arguments.OrderActionType actionType, bool isBuy)
            : this(isAttachedOrder, orderType, (StopLimitOrderActionType)Enum.Parse(typeof(StopLimitOrderActionType), actionType.ToString()), isBuy)
        {
        }
    }
}
