/*
 * Defines an event type deriving from CiPubSubEvent with a TradeMarginDTO payload and no members
 * of its own.
 */
using GALVENO.Services.CiPrism; using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Streaming.Events
{
    public class TradeMarginChangedEvent : CiPubSubEvent<TradeMarginDTO>
    {
    }
}
