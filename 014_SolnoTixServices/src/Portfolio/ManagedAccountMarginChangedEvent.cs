/*
 * Event type whose payload is an array of managed client account margin objects, adding no
 * members.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    public class ManagedAccountMarginChangedEvent : CiPubSubEvent<ManagedClientAccountMarginDTO[]>
    {
    }
}
