/*
 * Defines an event type deriving from CiPubSubEvent with a DmaOrderDTO payload and no members of
 * its own.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Streaming.Events
{
    public class DmaOrderChangedEvent : CiPubSubEvent<DmaOrderDTO>
    {
    }
}
