/*
 * Places a new stop/limit order by handing the base class's Order to the service's Order call and
 * returning the trade order response. The constructor only forwards its dependencies, including
 * the event aggregator as trade response sink and the performance service. TradingAction marks the
 * request as OpenOrder.
 */
namespace SolnoTix.Services.Queues.Requests.Trade
{
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using Microsoft.Practices.Prism.Events;
    using DataObjects.Requests;
    using DataObjects.Responses;
    using Performance;
    using IxneDor.Logging;

    public class OrderRequest : TradingRequest<NewStopLimitOrderRequestDTO>
    {
        public OrderRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink, IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry, tradeResponseSink, performanceService)
        {
        }

        protected override ApiTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.Order(Order);
        }

        protected override TradingEventAction TradingAction
        {
            get { return TradingEventAction.OpenOrder; }
        }
    }
}
