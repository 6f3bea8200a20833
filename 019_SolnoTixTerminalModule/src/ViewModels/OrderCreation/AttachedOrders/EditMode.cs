/*
 * Names which value of an attached order is being edited: price, points or estimated PnL.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public enum EditMode
    {
        Price,

        Points,

        EstimatedPnl
    }
}
