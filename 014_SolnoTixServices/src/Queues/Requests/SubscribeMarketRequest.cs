/*
 * Queued request that subscribes the price streamer to the market in MarketId, which must be set
 * before the request runs. The streamer call sits between performance-counter Start and Stop
 * calls, keyed by the type name and this instance's hash code.
 */
using IxneDor.Logging;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Queues.Requests
{
    internal class SubscribeMarketRequest : RequestBase
    {
        private readonly IPriceStreamerAdapter _streamer;
        private readonly IPerformanceService _performanceService;

        public int MarketId { get; set; }

        public SubscribeMarketRequest(ILogger loggerFacade, IPriceStreamerAdapter streamer, IPerformanceService performanceService)
            : base(loggerFacade)
        {
            _streamer = streamer;
            _performanceService = performanceService;
        }

        protected override void Execute()
        {
            // Taken once so Start and Stop use the same key.
            int hashCode = GetHashCode();
            var name = GetType().Name;
            _performanceService.Start(PerformanceCounterType.Requests, name, hashCode);
            _streamer.Subscribe(MarketId);
            _performanceService.Stop(PerformanceCounterType.Requests, name, hashCode);
        }
    }
}
