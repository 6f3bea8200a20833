/*
 * Pub/sub event carrying a price snapshot as a dictionary from int keys to PriceDTO values.
 */
using System.Collections.Generic;
using GALVENO.Services.CiPrism;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Events
{
    public class PricesSnapshotChangedEvent : CiPubSubEvent<Dictionary<int, PriceDTO>>
    {
    }
}
