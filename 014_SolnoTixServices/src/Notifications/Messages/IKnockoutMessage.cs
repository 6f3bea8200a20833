/*
 * Exposes a knockout level as both decimal and string, and a lots key. MarketId is the only member
 * that can be set.
 */
namespace SolnoTix.Services.Notifications.Messages
{
    public interface IKnockoutMessage
    {
        string KnockoutLevelString { get; }
        int MarketId { get;set; }
        decimal KnockoutLevel { get; }
        string LotsKey { get; }
    }
}
