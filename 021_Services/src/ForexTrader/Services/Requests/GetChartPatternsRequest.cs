/*
 * Requests chart patterns by supplying a query string to the base class and picking the
 * ChartPatterns array out of the data that GetData returns.
 */
namespace ForexTrader.Services.Requests {
    using IxneDor.Logging;

    public class GetChartPatternsRequest : AutochartisRequestBase<AutochartistAPIChartPatternResult[]>
    {
        protected override string Request
        {
            get
            {
                // Asks for both completed and emerging patterns in a single call.
                return "request=chartpatterns&completed=1&emerging=1";
            }
        }

        public GetChartPatternsRequest(ILogger loggerFacade)
            :base(loggerFacade)
        {
        }

        protected override AutochartistAPIChartPatternResult[] GetResult()
        {
            return GetData().ChartPatterns;
        }
    }
}
