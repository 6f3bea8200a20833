/*
 * Single-subscription adapter on "STREAMINGALL" with key "QUOTES"; each update is mapped to
 * QuoteDTO by QuoteMapper and published as QuoteReceivedEvent.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class QuoteStreamerAdapter : SingleSubscriptionAdapter
    {
        public QuoteStreamerAdapter(IEventAggregator aggregator) : base("STREAMINGALL", "QUOTES", new EventListener<QuoteDTO>(aggregator.GetEvent<QuoteReceivedEvent>(), new QuoteMapper()))
        {
        }
    }
}
