/*
 * Account-margin adapters that publish each update, mapped to ClientAccountMarginDTO, as
 * AccountMarginChangedEvent over the "STREAMINGALL" connection adapter. The string passed in
 * becomes the adapter's Key. The client variant uses the key "CLIENTACCOUNTMARGIN" and starts
 * disabled.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using SolnoTix.Services.Streaming.Streamers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class AccountMarginStreamerAdapter : SingleSubscriptionAdapter
    {
        public AccountMarginStreamerAdapter(string key, IEventAggregator aggregator) : base("STREAMINGALL", key, new EventListener<ClientAccountMarginDTO>(aggregator.GetEvent<AccountMarginChangedEvent>(), new AccountMarginMapper()))
        {
        }
    }

    public class ClientAccountMarginStreamerAdapter : AccountMarginStreamerAdapter
    {
        public ClientAccountMarginStreamerAdapter(IEventAggregator aggregator) : base("CLIENTACCOUNTMARGIN", aggregator)
        {
            IsEnabled = false;
        }
    }
}
