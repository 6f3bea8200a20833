/*
 * Pub/sub event that carries the array of loaded profiles.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.TradingAdvisor;

namespace SolnoTix.Services.Events
{
    public class ProfilesLoadedEvent : CiPubSubEvent<Profile[]>
    {
    }
}
