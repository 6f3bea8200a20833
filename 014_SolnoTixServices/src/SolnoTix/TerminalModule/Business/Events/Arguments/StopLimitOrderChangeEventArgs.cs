/*
 * Payload for StopLimitOrderChangedEvent that carries the order type, the action, a buy flag and
 * whether the order is attached. Every value is set once in the constructor through private
 * setters.
 */
namespace SolnoTix.TerminalModule.Business.Events.Arguments
{
    using SolnoTix.TerminalModule.Business.Services.DataObjects.Enums;

    public class StopLimitOrderChangeEventArgs
    {
        public bool IsBuy { get; private set; }

        public bool IsAttachedOrder { get; private set; }
        
        public OrderType Type { get; private set; }

        public OrderActionType ActionType { get; private set; }
        
        public StopLimitOrderChangeEventArgs(bool isAttachedOrder, OrderType type, OrderActionType actionType, bool isBuy)
        {
            this.IsBuy = isBuy;
            this.ActionType = actionType;
            this.Type = type;
            this.IsAttachedOrder = isAttachedOrder;
        }
    }
}
