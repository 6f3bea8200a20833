/*
 * Single-subscription adapter on "STREAMINGALL" with key "ORDERS"; each update is mapped to
 * OrderDTO by OrderMapper and published as OrderChangedEvent.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class OrderStreamerAdapter : SingleSubscriptionAdapter
    {
        public OrderStreamerAdapter(IEventAggregator aggregator) : base("STREAMINGALL", "ORDERS", new EventListener<OrderDTO>(aggregator.GetEvent<OrderChangedEvent>(), new OrderMapper()))
        {
        }
    }
}
