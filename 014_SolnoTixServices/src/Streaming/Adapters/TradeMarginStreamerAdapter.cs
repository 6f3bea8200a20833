/*
 * Single-subscription adapter on "STREAMINGALL" with key "TRADEMARGIN"; each update is mapped to
 * TradeMarginDTO by TradeMarginMapper and published as TradeMarginChangedEvent.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class TradeMarginStreamerAdapter : SingleSubscriptionAdapter
    {
        public TradeMarginStreamerAdapter(IEventAggregator aggregator) : base("STREAMINGALL", "TRADEMARGIN", new EventListener<TradeMarginDTO>(aggregator.GetEvent<TradeMarginChangedEvent>(), new TradeMarginMapper()))
        {
        }
    }
}
