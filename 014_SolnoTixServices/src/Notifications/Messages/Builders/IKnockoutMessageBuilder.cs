/*
 * Declares one text-building overload per knockout message kind: new, closed and updated trades,
 * and new, updated and deleted orders. The compiler picks the overload from the argument's static
 * type.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface IKnockoutMessageBuilder
    {
        string Build(KnockoutNewTradeMessage message);
        string Build(KnockoutNewOrderMessage message);
        string Build(KnockoutDeleteOrderMessage message);
        string Build(KnockoutCloseTradeMessage message);
        string Build(KnockoutUpdateOrderMessage message);
        string Build(KnockoutUpdateTradeMessage message);
    }
}
