/*
 * Declares turning a managed trade message into display text.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface IManagedTradeMessageBuilder
    {
        string Build(ManagedTradeMessage message);
    }
}
