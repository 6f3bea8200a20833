/*
 * Declares separate title and body text building for a red card message.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface IRedCardMessageBuilder
    {
        string BuildTitle(RedCardMessage message);
        string BuildMessage(RedCardMessage message);
    }
}
