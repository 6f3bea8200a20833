/*
 * Entry points for trading actions, addressed by market or order id. They create market, entry and
 * OCO orders, change or remove attached orders, amend, change or cancel pending orders, and close
 * or reverse positions. The order creation methods and ChangeAutoRollover return tasks, and the
 * rest return void. DMA pending orders are cancelled by a string id, while all other orders use an
 * int id.
 */
using System.Threading.Tasks;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public interface ITradingService
    {
        Task CreateEntryOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice);

        Task CreateMarketOrder(int marketId, bool isBuy, decimal? amount, Origin origin);

        Task CreateOcoOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice);

        void ChangeAttachedOrder(int attachedOrderId, decimal? newTriggerPrice);

        void AmendPendingOrder(int orderId);

        void ChangePendingOrder(int orderId, decimal? triggerPrice);

        void RemoveAttachedOrder(int attachedOrderId);

        void RemoveAllAttachedOrders(int orderId);

        void CancelPendingOrder(int orderId);

        void CancelDmaPendingOrder(string orderId);

        void ChangePosition(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice, bool isAmalgamated);

        void CloseAllPositions();

        void CloseMarketPositions(int marketId, string marketName);

        Task ChangeAutoRollover(int orderId);

        void ReverseMarketPositions(int marketId, bool isBuy);

        void ReversePosition(int orderId);
    }
}
