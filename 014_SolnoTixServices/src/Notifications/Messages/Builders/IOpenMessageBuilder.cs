/*
 * Declares turning an open message into display text.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface IOpenMessageBuilder
    {
        string Build(OpenMessage message);
    }
}
