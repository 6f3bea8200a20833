/*
 * Event type whose payload is one client account margin object, adding no members.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    public class ActiveAccountMarginChangedEvent : CiPubSubEvent<ClientAccountMarginDTO>
    {
    }
}
