/*
 * Declares turning a close message into display text.
 */
namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public interface ICloseMessageBuilder
    {
        string Build(CloseMessage message);
    }
}
