/*
 * Single-subscription adapter on "STREAMINGALL" with key "PRICEALERTS"; each update is mapped to
 * PriceAlertDTO by PriceAlertMapper and published as PriceAlertChangedEvent.
 */
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class PriceAlertStreamerAdapter : SingleSubscriptionAdapter
    {
        public PriceAlertStreamerAdapter(IEventAggregator aggregator) : base("STREAMINGALL", "PRICEALERTS", new EventListener<PriceAlertDTO>(aggregator.GetEvent<PriceAlertChangedEvent>(), new PriceAlertMapper()))
        {
        }
    }
}
