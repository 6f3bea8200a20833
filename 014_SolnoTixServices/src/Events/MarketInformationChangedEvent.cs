/*
 * Pub/sub event whose payload is an int array of market information changes.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Events
{
    public class MarketInformationChangedEvent : CiPubSubEvent<int[]>
    {
    }
}
