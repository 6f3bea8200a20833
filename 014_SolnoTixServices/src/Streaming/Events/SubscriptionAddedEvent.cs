/*
 * Defines an event type deriving from CiPubSubEvent whose payload is a DataAdapter instance.
 */
using GALVENO.Services.CiPrism; using SolnoTix.Services.Streaming.Adapters;

namespace SolnoTix.Services.Streaming.Events
{
    public class SubscriptionAddedEvent : CiPubSubEvent<DataAdapter>
    {
    }
}
