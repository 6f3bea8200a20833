/*
 * An attached order with flags for side and whether it is a stop. Its trigger can be set as a
 * price, as points or as estimated PnL, next to optional minimum and maximum trigger bounds,
 * including knockout ones.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public interface IAttachedOrder
    {
        bool IsBuy { get; }

        bool IsStop { get; }

        decimal? MinTriggerPrice { get; }

        decimal? MaxTriggerPrice { get; }

        decimal? MaxTriggerKoPrice { get; }

        decimal? MinTriggerKoPrice { get; }

        decimal? TriggerPrice { get; set; }

        decimal? EstimatedPnl { get; set; }

        decimal? Points { get; set; }

        void RaisePicesChanged();
    }
}
