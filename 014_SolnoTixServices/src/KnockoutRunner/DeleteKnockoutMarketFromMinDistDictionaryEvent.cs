/*
 * Event type whose payload identifies a knockout market by id and Guid.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.KnockoutRunner
{
    public class DeleteKnockoutMarketFromMinDistDictionaryEvent : CiPubSubEvent<KnockoutMarketIdentificationDTO>
    {
    }
}
