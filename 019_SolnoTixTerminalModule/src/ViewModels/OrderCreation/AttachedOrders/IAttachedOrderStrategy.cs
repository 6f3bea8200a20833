/*
 * Strategy that ties attached orders to a parent order and sets an order's default trigger price.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public interface IAttachedOrderStrategy
    {
        void SetDefaultTriggerPrice(IAttachedOrder order);

        void Initialize(IOrderViewModelBase parent, IAttachedOrdersViewModel attachedOrder);
    }
}
