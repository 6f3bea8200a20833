/*
 * Declares order-form operations keyed by market, order or attached-order id: creating market,
 * entry and OCO orders, changing or removing attached orders, and amending, changing or cancelling
 * pending orders.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public interface IOrderFormService
    {
        /// <summary>
        /// Position amendment is exposed as a command with an int parameter, while every other
        /// operation here is a plain method.
        /// </summary>
        IDelegateCommand<int> AmendPositionCommand { get; }

        void CreateEntryOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice);

        void CreateMarketOrder(int marketId, bool isBuy, decimal? amount, Origin tradeOrigin);

        void CreateOcoOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice);

        void ChangeAttachedOrder(int attachedOrderId,
                                 decimal? newTriggerPrice);

        void AmendPendingOrder(int orderId);
        void ChangePendingOrder(int orderId,
                                decimal? triggerPrice);

        void RemoveAttachedOrder(int attachedOrderId);
        void RemoveAllAttachedOrders(int orderId);

        void CancelPendingOrder(int orderId);
    }
}
