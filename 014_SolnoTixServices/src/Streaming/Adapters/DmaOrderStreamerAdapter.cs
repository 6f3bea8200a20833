/*
 * Creates a single-subscription adapter that passes the fixed names FIXDMA and GTXORDERS to its
 * base, with a listener that pairs DmaOrderChangedEvent with a DmaOrderMapper.
 */
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;

using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class DmaOrderStreamerAdapter : SingleSubscriptionAdapter
    {
        public DmaOrderStreamerAdapter(IEventAggregator aggregator)
            : base("FIXDMA", "GTXORDERS", new EventListener<Queues.Mappers.DataObjects.DmaOrderDTO>(aggregator.GetEvent<DmaOrderChangedEvent>(), new DmaOrderMapper()))
        {
        }
    }
}
