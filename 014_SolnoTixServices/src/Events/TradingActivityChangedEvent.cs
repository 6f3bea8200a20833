/*
 * Pub/sub event carrying notification messages about trading activity. It also defines an
 * extension that wraps an ErrorDTO in an ErrorMessage, publishes it on this event, and returns the
 * same message to the caller.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Notifications.Messages;

namespace SolnoTix.Services.Events
{
    public class TradingActivityChangedEvent : CiPubSubEvent<Message>
    {
    }

    public static class EventAggregatorExtensions
    {
        public static ErrorMessage SendTradeErrorNotification(this Prism.Events.IEventAggregator eventAggregator, ErrorDTO error)
        {
            ErrorMessage message = new ErrorMessage
            {
                Error = error
            };

            eventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(message);

            return message;
        }
    }
}
