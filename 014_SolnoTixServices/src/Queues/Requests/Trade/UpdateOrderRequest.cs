/*
 * Amends an existing stop/limit order: InvokeService sends the base class's Order to UpdateOrder
 * and returns the trade order response, and TradingAction reports AmendOrder. All dependencies,
 * including the session manager, the event aggregator used as trade response sink and the
 * performance service, pass unchanged to the base constructor.
 */
namespace SolnoTix.Services.Queues.Requests.Trade
{
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using Microsoft.Practices.Prism.Events;
    using TerminalModule.Business.Services.DataObjects;
    using Performance;
    using IxneDor.Logging;

    public class UpdateOrderRequest : TradingRequest<UpdateStopLimitOrderRequestDTO>
    {
        public UpdateOrderRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink, IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry, tradeResponseSink, performanceService)
        {
        }

        protected override DataObjects.Responses.ApiTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.UpdateOrder(Order);
        }

        protected override TradingEventAction TradingAction
        {
            get { return TradingEventAction.AmendOrder; }
        }
    }
}
