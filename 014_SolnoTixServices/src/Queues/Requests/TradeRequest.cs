/*
 * Sends a new trade order through the service's Trade call and returns its response. Like
 * UpdateTradeRequest, it copies OriginInfo from Order after the base OnOrderUpdated handling. The
 * reported trading action depends on the order itself: any entry in Close makes it a position
 * close, otherwise it is a position open.
 */
namespace SolnoTix.Services.Queues.Requests
{
    using System.Linq;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Logging;
    using Microsoft.Practices.Prism.Events;
    using IxneDor.Monads;
    
    public class TradeRequest: Trade.TradingRequest<NewTradeOrderRequestDTO>
    {
        public TradeRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink, IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry, tradeResponseSink, performanceService)
        {
        }

        protected override void OnOrderUpdated()
        {
            base.OnOrderUpdated();
            OriginInfo = Order.Return(e => e.OriginInfo, null);
        }

        protected override ApiTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.Trade(Order);
        }

        protected override TradingEventAction TradingAction
        {
            // A null or empty Close gives OpenPosition, and one or more Close entries give
            // ClosePosition. The null test comes first, so Any() is never called on null.
            get { return Order.Close != null && Order.Close.Any() ? TradingEventAction.ClosePosition : TradingEventAction.OpenPosition; }
        }
    }
}
