/*
 * Declares master trade text built with the help of a message visitor, plus a title taken from an
 * open message.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface IMasterTradeMessageBuilder
    {
        string Build(MasterTradeMessage message, IMessageVisitor visitor);
        string BuildTitle(OpenMessage message);
    }
}
