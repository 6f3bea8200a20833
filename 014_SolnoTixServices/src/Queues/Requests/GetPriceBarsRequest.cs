/*
 * Requests historic price bars for one market and logs a trace summary of the result.
 * InvokeService converts each numeric and enum parameter to a string, upper-casing the enum names,
 * calls GetPriceBars, logs either a zero-bar message or the bar count with the first and last bar
 * dates, and returns the same MarketHistoryDTO.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using IxneDor.Collections;
    using IxneDor.Logging;

    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;

    using global::SolnoTix.Enums;

    using SolnoTix.Services.DataObjects;
    using TerminalModule.Business.Services.DataObjects;

    public class GetPriceBarsRequest : SecuredRequest<MarketHistoryDTO>
    {
        public int MarketId { get; set; }
        public IntervalType Interval { get; set; }
        public int Span { get; set; }
        public int ItemCount { get; set; }
        public PriceType PriceType { get; set; }

        public GetPriceBarsRequest(ISessionManager sessionManager, ILogger loggerFacade, IServerRegistry serverRegistry) : base(sessionManager, loggerFacade, serverRegistry)
        {
        }

        protected override MarketHistoryDTO InvokeService(IFenvaRexService client)
        {
            // ItemCount is passed third and Span fourth; the enum values are sent as their member
            // names in upper case.
            var result = client.GetPriceBars(
                MarketId.ToString(),
                Interval.ToString().ToUpper(),
                ItemCount.ToString(),
                Span.ToString(),
                PriceType.ToString().ToUpper());

            if (result.PriceBars.IsEmpty())
            {
                Logger.Trace("Return 0 bars.");
            }
            else
            {
                // This branch runs only when there is at least one bar, so index 0 and GetLast
                // both exist; with three bars it logs count=3 and the dates of bars 0 and 2.
                Logger.Trace("Return bars count={0} from {1} till {2}", result.PriceBars.Length, result.PriceBars[0].BarDate, result.PriceBars.GetLast().BarDate);
            }            

            return result;
        }
    }
}
