/*
 * Account-margin adapter whose key is "TRADINGACCOUNTMARGIN"; its tables use MERGE mode instead of
 * the base RAW, and it starts disabled.
 */
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Mappers;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class TradingAccountMarginStreamerAdapter : AccountMarginStreamerAdapter
    {
        protected override string Mode
        {
            get { return "MERGE"; }
        }

        public TradingAccountMarginStreamerAdapter(IEventAggregator aggregator) : base("TRADINGACCOUNTMARGIN", aggregator)
        {
            IsEnabled = false;
        }
    }
}
