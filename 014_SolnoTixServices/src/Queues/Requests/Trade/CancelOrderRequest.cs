/*
 * Cancels an order through the secured service by passing the base class's Order to CancelOrder
 * and returning the trade order response. The class holds no state of its own. The base
 * constructor receives the event aggregator as trade response sink along with the performance
 * service, and TradingAction identifies this request to the base as CancelOrder.
 */
namespace SolnoTix.Services.Queues.Requests.Trade
{
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Logging;
    using Microsoft.Practices.Prism.Events;

    public class CancelOrderRequest : TradingRequest<CancelOrderRequestDTO>
    {
        public CancelOrderRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink, IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry, tradeResponseSink, performanceService)
        {
        }

        protected override ApiTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.CancelOrder(Order);
        }

        protected override TradingEventAction TradingAction
        {
            get { return TradingEventAction.CancelOrder; }
        }
    }
}
