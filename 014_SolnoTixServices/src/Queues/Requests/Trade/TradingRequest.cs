namespace SolnoTix.Services.Queues.Requests.Trade
{
    using System;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Origins;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Server;
    using IxneDor.Logging;
    using Prism.Events;

    /// <summary>
    /// A trading call (new trade, order, update or cancel) with the order it sends. Its reply is
    /// also published as TradingResponseReceivedEvent, with the order's origin and the kind of
    /// action, so that notifications and analytics see every trade response.
    /// </summary>
    public abstract class TradingRequest<TOrder> : SecuredRequest<ApiTradeOrderResponseDTO>
    {
        private readonly IEventAggregator _tradeResponseSink;
        private TOrder _order;

        protected TradingRequest(ISessionManager sessionManager, ILogger loggerFacade,
            IServerRegistry serverRegistry, IEventAggregator tradeResponseSink, IPerformanceService performanceService)
            : base(sessionManager, loggerFacade, serverRegistry)
        {
            if (tradeResponseSink == null)
            {
                throw new ArgumentNullException(nameof(tradeResponseSink));
            }

            _tradeResponseSink = tradeResponseSink;
            PerformanceService = performanceService;
        }

        /// <summary>
        /// The order sent to the server; setting it calls OnOrderUpdated.
        /// </summary>
        public TOrder Order
        {
            get { return _order; }
            set
            {
                _order = value;
                OnOrderUpdated();
            }
        }

        /// <summary>
        /// Where the order comes from (a trading system, a hedge ...); null for a manual order.
        /// </summary>
        protected OriginInfo OriginInfo { get; set; }

        /// <summary>
        /// The kind of action reported with the reply.
        /// </summary>
        protected abstract TradingEventAction TradingAction { get; }

        /// <summary>
        /// Called after Order is set, for values taken from the order.
        /// </summary>
        protected virtual void OnOrderUpdated()
        {
        }

        /// <summary>
        /// Hands the reply to the caller, then publishes it.
        /// </summary>
        protected override void HandleResult(ApiTradeOrderResponseDTO result)
        {
            base.HandleResult(result);
            _tradeResponseSink.GetEvent<TradingResponseReceivedEvent>().Publish(new TradingResponseReceivedEventArgs
            {
                Response = result,
                OriginInfo = OriginInfo,
                TradingAction = TradingAction,
            });
        }
    }
}
