/*
 * Amends an open trade position through UpdateTrade and reports AmendPosition as its trading
 * action. OnOrderUpdated copies OriginInfo from the current Order after the base handling, so that
 * value follows whichever order was set last. Dependencies pass straight to the base constructor.
 */
namespace SolnoTix.Services.Queues.Requests.Trade
{
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Server;
    using SolnoTix.Services.Server.Contracts;
    using IxneDor.Logging;
    using Microsoft.Practices.Prism.Events;
    using TerminalModule.Business.Services.DataObjects;
    using IxneDor.Monads;
    
    public class UpdateTradeRequest : TradingRequest<UpdateTradeOrderRequestDTO>
    {
        public UpdateTradeRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink,
            IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry, tradeResponseSink, performanceService)
        {
        }

        protected override void OnOrderUpdated()
        {
            // The base handler runs first, so the OriginInfo copy below is the last assignment in
            // this chain. Null is the fallback value passed to Return.
            base.OnOrderUpdated();
            OriginInfo = Order.Return(e => e.OriginInfo, null);
        }

        protected override DataObjects.Responses.ApiTradeOrderResponseDTO InvokeService(IFenvaRexService client)
        {
            return client.UpdateTrade(Order);
        }

        protected override TradingEventAction TradingAction
        {
            get { return TradingEventAction.AmendPosition; }
        }
    }
}
