/*
 * Pub/sub event type carrying a ServerInfo payload; it adds no members to its base class.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Server
{
    public class ServerChangedEvent : CiPubSubEvent<ServerInfo>
    {
    }
}
