/*
 * Publishes an AlertMessage through the event aggregator when alert activity changes.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Events
{
    public class AlertActivityChangedEvent : CiPubSubEvent<AlertMessage>
    {
    }
}
