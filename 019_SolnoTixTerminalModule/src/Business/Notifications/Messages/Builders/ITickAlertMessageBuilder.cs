/*
 * Builds the title and the body of a tick alert as two separate strings from the same message.
 */
namespace SolnoTix.TerminalModule.Business.Notifications.Messages.Builders
{
    public interface ITickAlertMessageBuilder
    {
        string BuildTitle(TickAlertMessage message);
        string BuildMessage(TickAlertMessage message);
    }
}
