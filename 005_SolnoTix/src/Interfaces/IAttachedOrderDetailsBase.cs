/*
 * Read-only view of an order attached to another, whether stop, guaranteed, trailing or knockout.
 * IsKnockoutStop is its only settable member.
 */
namespace SolnoTix.Interfaces
{
    public interface IAttachedOrderDetailsBase
    {
        bool IsTrailing { get; }
        int OrderId { get; }
        decimal Amount { get; }
        decimal TriggerPrice { get; }
        bool Guaranteed { get; }
        string TradeReference { get; }
        bool IsStop { get; }
        decimal? KnockoutLevel { get; }
        bool IsKnockout { get; }
        bool IsKnockoutStop { get; set; }
    }
}
