/*
 * Event type published with a payload holding just one market id.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.KnockoutRunner
{
    public class KnockoutMinDistanceChangedEvent : CiPubSubEvent<KnockoutMinDistanceChangedDto>
    {
    }
}
