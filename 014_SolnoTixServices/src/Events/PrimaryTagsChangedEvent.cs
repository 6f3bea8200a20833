/*
 * Pub/sub event that carries the current array of primary market tag DTOs.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Events
{
    public class PrimaryTagsChangedEvent : CiPubSubEvent<ApiPrimaryMarketTagDTO[]>
    {
    }
}
