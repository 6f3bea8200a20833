/*
 * Delivers a TextMessage notification to subscribers through the event aggregator.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class TextNotificationEvent : CiPubSubEvent<TextMessage>
    {
    }
}
