/*
 * Defines an event type deriving from CiPubSubEvent with a PriceAlertDTO payload and no members of
 * its own.
 */
using GALVENO.Services.CiPrism; using SolnoTix.Services.DataObjects.Alerts;

namespace SolnoTix.Services.Streaming.Events
{
    public class PriceAlertChangedEvent : CiPubSubEvent<PriceAlertDTO>
    {
    }
}
