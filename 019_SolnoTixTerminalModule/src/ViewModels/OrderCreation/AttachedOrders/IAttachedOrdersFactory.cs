/*
 * Creates the attached orders view model for a parent order from form settings.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public interface IAttachedOrdersFactory
    {
        IAttachedOrdersViewModel Create(IOrderViewModelBase parent, OrderFormSettings settings);
    }
}
