/*
 * Requests trade ideas by supplying a query string to the base class and reading the TradeIdeas
 * array from the data that GetData returns.
 */
namespace ForexTrader.Services.Requests {
    using IxneDor.Logging;

    public class GetTradeIdeasRequest : AutochartisRequestBase<AutochartistAPITradeIdeasResult[]>
    {
        public GetTradeIdeasRequest(ILogger logger) : base(logger)
        {
        }

        protected override string Request
        {
            get
            {
                // Caps the response at 100 ideas through maxhits.
                return "request=tradeideas&maxhits=100";
            }
        }

        protected override AutochartistAPITradeIdeasResult[] GetResult()
        {
            return GetData().TradeIdeas;
        }
    }
}
