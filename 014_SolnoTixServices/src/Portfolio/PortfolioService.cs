/*
 * Keeps a local portfolio of open positions, pending orders and DMA pending orders in step with
 * the trading API. Start hooks handlers for session status, order changes, DMA order changes and
 * streamer restarts, and Stop unhooks them. On login the trade message factory is swapped and a
 * full reread is forced. On logout, or when the trading account is cleared, the collections are
 * emptied. RequestPortfolioData fetches active orders, and DMA orders for DMA clients, then loads
 * their markets and price subscriptions. UpdateEntities splits the result into positions and
 * pending orders and publishes a snapshot event; _isInitialized decides whether a read is initial
 * or incremental.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Extensions;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio.BuildMessages;
using SolnoTix.Services.Portfolio.OrderHandlers;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Interfaces;
using Prism.Events;

namespace SolnoTix.Services.Portfolio
{
    /// <summary>
    /// Implements IRunnable, so order and session events are only handled between Start and Stop,
    /// while the account-change subscription is made in the constructor.
    /// </summary>
    public class PortfolioService : IRunnable, IPortfolioService
    {
        private readonly ISession _session;
        private readonly IMarketsService _marketsService;
        private readonly IPriceSubscriptionService _priceSubscriptionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IOrderHandler _orderHandler;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly ITradingApiService _tradingApiClient;
        private readonly IOpenPositionCollection _positions;
        private readonly IPendingOrderCollection _orders;
        private readonly IDmaPendingOrderCollection _dmaOrders;
        /// <summary>
        /// Resolved once in the constructor and reused by RaiseOrdersChangedEvent for every
        /// snapshot publication.
        /// </summary>
        private readonly PendingOrdersSnapshotChangedEvent _ordersChangedEvent;
        private ITradeMessageFactory _messageFactory;
        /// <summary>
        /// False until the first RequestPortfolioData, and reset by ClearData unless it is passed
        /// true; OnStreamerRestarted does nothing while it is false.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Write-only. Setting it disposes the previous factory and hands the new one to all three
        /// collections, so positions and both order kinds build messages with the same factory.
        /// </summary>
        private ITradeMessageFactory MessageFactory
        {
            set
            {
                // Checks if is required to release prev value
                _messageFactory?.Dispose();

                _orders.MessageFactory = _dmaOrders.MessageFactory = _positions.MessageFactory = value;
                _messageFactory = value;
            }
        }

        /// <summary>
        /// Treats a missing session as a non-DMA client, which makes RequestPortfolioData skip the
        /// DMA order request.
        /// </summary>
        private bool HasDma => _session?.IsDmaClient ?? false;

        public PortfolioService(IMarketsService marketsService, IEventAggregator eventAggregator,
            IOrderHandler orderHandler, ISession session, ITradingAdvisorService tradingAdvisorService, ITradingApiService tradingApiClient,
            IPendingOrderCollection pendingOrderCollection, IDmaPendingOrderCollection dmaPendingOrderCollection,
            IOpenPositionCollection openPositionCollection, IPriceSubscriptionService priceSubscriptionManager)
        {
            _marketsService = marketsService;
            _eventAggregator = eventAggregator;
            _orderHandler = orderHandler;
            _session = session;
            _tradingAdvisorService = tradingAdvisorService;
            _tradingApiClient = tradingApiClient;
            _orders = pendingOrderCollection;
            _dmaOrders = dmaPendingOrderCollection;
            _positions = openPositionCollection;
            _priceSubscriptionManager = priceSubscriptionManager;

            // Gives the collections a default factory before any login happens; the session
            // handler replaces it later.
            MessageFactory = new DefaultTradeMessageFactory(_marketsService);
            _ordersChangedEvent = eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>();

            // Prism make us use weak references when attaching to events, then is required to hold a reference to subscriber object or get it disposed.
            eventAggregator.GetEvent<TradingAccountChangingEvent>()
                .Subscribe(OnTradingAccountChanging);
        }

        /// <summary>
        /// Session status and streamer restart handlers run on the publisher thread, while order
        /// change handlers are marshalled to the UI thread.
        /// </summary>
        public void Start()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>()
                .SubscribeTask(OnSessionStatusChanged, Prism.Events.ThreadOption.PublisherThread);

            _eventAggregator.GetEvent<OrderChangedEvent>()
                .SubscribeTask(OnOrderChanged, Prism.Events.ThreadOption.UIThread);

            _eventAggregator.GetEvent<DmaOrderChangedEvent>()
                .SubscribeTask(OnDmaOrderChanged, Prism.Events.ThreadOption.UIThread);

            _eventAggregator.GetEvent<StreamerRestartedEvent>()
                .SubscribeTask(OnStreamerRestarted, Prism.Events.ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Removes only the four task subscriptions made in Start; the TradingAccountChangingEvent
        /// subscription from the constructor stays active.
        /// </summary>
        public void Stop()
        {
            _eventAggregator.GetEvent<StreamerRestartedEvent>()
                .UnsubscribeTask(OnStreamerRestarted);

            _eventAggregator.GetEvent<SessionStatusChangedEvent>()
                .UnsubscribeTask(OnSessionStatusChanged);

            _eventAggregator.GetEvent<OrderChangedEvent>()
                .UnsubscribeTask(OnOrderChanged);

            _eventAggregator.GetEvent<DmaOrderChangedEvent>()
                .UnsubscribeTask(OnDmaOrderChanged);
        }

        /// <summary>
        /// Returns false for non-NFA clients. Returns true when the position is unknown or no
        /// matching position has an executed date. Otherwise closing is allowed only for the
        /// earliest executed position in the group: with positions A (earlier) and B (later) in one
        /// market, B's minimum is A's date, so B is disabled and A is not.
        /// </summary>
        public bool IsNfaClosureDisabled(int orderId)
        {
            if (!_session.IsNfaEnabledClient)
            {
                return false;
            }
            var pos = _positions.Find(orderId);
            if (pos == null)
            {
                return true;
            }
            // Comparing with false means a null ServerSettings or null flag takes the second
            // branch, which groups by both market and amount. The group always contains pos
            // itself, so the minimum comes from at least one entry.
            var minDate = _session.ServerSettings?.IsNfaTargetClose == false
                ? _positions.ListAll(e => e.MarketId == pos.MarketId).Min(e => e.ExecutedDate)
                : _positions.ListAll(e => e.MarketId == pos.MarketId && e.Amount == pos.Amount).Min(e => e.ExecutedDate);
            if (minDate == null)
            {
                return true;
            }
            return minDate != pos.ExecutedDate;
        }

        public bool IsNfaAmountDisabled()
        {
            // A null ServerSettings or flag counts as target close being off.
            var closeIsAvailable = _session.ServerSettings?.IsNfaTargetClose ?? false;
            return (_session?.IsNfaEnabledClient ?? false) && closeIsAvailable;
        }

        /// <summary>
        /// Passes the request straight to the API client; the local collections are not changed
        /// here and only change through RequestPortfolioData or ClearData.
        /// </summary>
        public async Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO order)
        {
            return await _tradingApiClient.Trade(order);
        }

        public async Task<DmaOrderResponseDTO> DmaTrade(NewDmaOrderRequestDTO order)
        {
            return await _tradingApiClient.NewDmaOrder(order);
        }

        public PendingOrder[] GetPendingOrderByMarketId(int marketId)
        {
            return _orders.ListAll(e => e.MarketId == marketId);
        }

        /// <summary>
        /// Looks in pending orders first and falls back to open positions with the same id; returns
        /// null when neither has it.
        /// </summary>
        public IBasicOrderDetails GetOrder(int orderId)
        {
            return (IBasicOrderDetails)GetPendingOrder(orderId) ?? GetOpenPosition(orderId);
        }

        /// <summary>
        /// Refreshes only after a successful restart while logged in and after the first read. It
        /// does an incremental read, so existing collections are updated rather than cleared.
        /// </summary>
        private async Task OnStreamerRestarted(StreamerRestartedEventArgs args)
        {
            if (args.Succeed && _session.Status == SessionStatus.LoggedIn && _isInitialized)
            {
                await RequestPortfolioData(false);
            }
        }

        public async Task RequestPortfolioData(bool forceInitialRead)
        {
            // Example: forceInitialRead false with _isInitialized false gives an initial read;
            // once the flag is true, only forceInitialRead makes it one.
            var initialRead = forceInitialRead || !_isInitialized;
            if (initialRead)
            {
                // The flag is set before any await, so restarts or order events arriving during
                // the fetch do incremental reads instead of clearing again. ClearData(true) keeps
                // the flag set, and the empty snapshot is published at once.
                _isInitialized = true;
                ClearData(true);
                RaiseOrdersChangedEvent();
            }

            // The account id is null when there is no session or active account.
            var orders = await _tradingApiClient.ListActiveOrders(_session?.ActiveTradingAccount?.TradingAccountId);

            var marketsIds = GetMarketIds(orders).ToArray();
            Dictionary<int, ApiMarketInformationDTO> markets;
            // Non-DMA clients return here, and UpdateEntities receives a null DMA response.
            if (!HasDma)
            {
                markets = await GetMarkets(marketsIds);
                UpdateEntities(initialRead, markets, orders);
                return;
            }

            var dmaOrders = await _tradingApiClient.ListActiveDmaOrders(_session?.ActiveTradingAccount?.TradingAccountId);

            // Each id list is distinct on its own, but a market used by both order kinds can
            // appear twice in the combined array.
            marketsIds = marketsIds.Concat(GetMarketIds(dmaOrders)).ToArray();
            markets = await GetMarkets(marketsIds);
            UpdateEntities(initialRead, markets, orders, dmaOrders);
        }

        /// <summary>
        /// Positions are searched before pending orders. The first entry in the market with a stop
        /// or limit attached supplies the result, and null is returned when none exists.
        /// </summary>
        public ApiIfDoneDTO FindAssociatedOrders(int marketId)
        {
            var positions = _positions.ListAll(e =>
                e.MarketId == marketId && e.AssociatedOrders != null &&
                (e.AssociatedOrders.Stop != null || e.AssociatedOrders.Limit != null));

            if (positions.IsNotEmpty())
            {
                return positions[0].AssociatedOrders;
            }

            var pendingOrders = _orders.ListAll();
            var pendingOrder = pendingOrders.FirstOrDefault(e =>
                e.MarketId == marketId && e.AssociatedOrders != null &&
                (e.AssociatedOrders.Stop != null || e.AssociatedOrders.Limit != null));

            return pendingOrder?.AssociatedOrders;
        }

        public OpenPosition[] FindPositions(Func<OpenPosition, bool> predicate)
        {
            return _positions.ListAll(predicate);
        }

        public OpenPosition[] GetOpenPositions()
        {
            return _positions.ListAll();
        }

        public int CountPositions(Func<OpenPosition, bool> predicate)
        {
            return _positions.Count(predicate);
        }

        public int CountPositions()
        {
            return _positions.Count(p => true);
        }

        public int CountOrders()
        {
            // Sums standard and DMA pending orders.
            return _orders.Count(o => true) + _dmaOrders.Count(o => true);
        }

        public OpenPositionBase GetOpenPosition(int orderId)
        {
            return _positions.Find(orderId);
        }

        public OpenPosition[] GetOpenPositionByMarketId(int marketId)
        {
            return _positions.ListAll(e => e.MarketId == marketId).ToArray();
        }

        public PendingOrder[] GetPendingOrders()
        {
            return _orders.ListAll();
        }

        public DmaPendingOrder[] GetDmaPendingOrders()
        {
            return _dmaOrders.ListAll();
        }

        public PendingOrder GetPendingOrder(int orderId)
        {
            return _orders.Get(orderId);
        }

        public DmaPendingOrder GetDmaPendingOrder(string orderId)
        {
            return _dmaOrders.Get(orderId);
        }

        /// <summary>
        /// Only a null account id clears the data. Changing to another account leaves the
        /// collections as they are in this handler.
        /// </summary>
        private void OnTradingAccountChanging(TradingAccountChangingEventArgs args)
        {
            if (args.TradingAccountId == null)
            {
                ClearData();
                RaiseOrdersChangedEvent();
            }
        }

        /// <summary>
        /// The handler decides whether the change needs a refresh; when it returns true, an
        /// incremental reread follows.
        /// </summary>
        private async Task OnOrderChanged(OrderDTO order)
        {
            if (_orderHandler.Process(order))
            {
                await RequestPortfolioData(false);
            }
        }

        private async Task OnDmaOrderChanged(DmaOrderDTO order)
        {
            if (_orderHandler.Process(order))
            {
                await RequestPortfolioData(false);
            }
        }

        /// <summary>
        /// Statuses other than LoggedOut and LoggedIn are ignored.
        /// </summary>
        private async Task OnSessionStatusChanged(SessionStatusChangedEventArgs status)
        {
            switch (status.NewStatus)
            {
                case SessionStatus.LoggedOut:
                    // The setter disposes the factory used during the session before installing a
                    // fresh default one.
                    MessageFactory = new DefaultTradeMessageFactory(_marketsService);

                    ClearData();
                    RaiseOrdersChangedEvent();
                    break;

                case SessionStatus.LoggedIn:
                    // Trading advisor accounts get their own factory. It is set before the forced
                    // reread so that the rebuilt collections use it.
                    MessageFactory = _session.IsTradingAdvisorAccount
                        ? new TradingAdvisorTradeMessageFactory(_tradingAdvisorService, _marketsService, _eventAggregator)
                        : (ITradeMessageFactory)new DefaultTradeMessageFactory(_marketsService);

                    // Portfolio
                    await RequestPortfolioData(true);
                    break;
            }
        }

        /// <summary>
        /// The default argument resets _isInitialized, so the next RequestPortfolioData becomes an
        /// initial read; RequestPortfolioData passes true to keep the flag.
        /// </summary>
        private void ClearData(bool isInitialized = false)
        {
            _positions.Clear();
            _orders.Clear();
            _dmaOrders.Clear();
            _isInitialized = isInitialized;
        }

        /// <summary>
        /// Publishes the current contents of both pending order collections as one snapshot.
        /// </summary>
        private void RaiseOrdersChangedEvent()
        {
            _ordersChangedEvent.Publish(new PendingOrdersSnapshotChangedEventArgs
            {
                PendingOrders = _orders.ListAll(),
                DmaPendingOrders = _dmaOrders.ListAll()
            });
        }

        /// <summary>
        /// Price subscriptions are updated for the same ids, with this service as subscriber,
        /// before the market details are fetched.
        /// </summary>
        private async Task<Dictionary<int, ApiMarketInformationDTO>> GetMarkets(int[] marketIds)
        {
            _priceSubscriptionManager.UpdateSubscriptions(marketIds, this);
            return await _marketsService.GetMarketsAsync(marketIds);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateEntities(bool initialRead, Dictionary<int, ApiMarketInformationDTO> markets,
            ListActiveOrdersResponseDTO ordersResponse, ListActiveDmaOrdersResponseDTO dmaOrdersResponse = null)
        {
            // Trade orders become positions, while stop/limit orders and the orders attached to
            // either kind become pending orders; null entries are dropped at each step.
            var tradeOrders = ordersResponse.ActiveOrders.Where(e => e != null).Select(e => e.TradeOrder)
                .Where(e => e != null).ToArray();
            var stopLimitOrders = ordersResponse.ActiveOrders.Where(e => e != null).Select(e => e.StopLimitOrder)
                .Where(e => e != null).ToArray();

            // Handles positions with knockout level
            tradeOrders.Foreach(e => e.SetKnockoutToAttachedOrders());

            // Attached orders whose trigger price equals the knockout level are left out, so a
            // knockout level set above does not appear as a separate pending order.
            var attachedToTrades = tradeOrders
                .SelectMany(e => e.GetAttachedOrders())
                .Where(s => s.TriggerPrice != s.KnockoutLevel)
                .ToArray();

            // Orders attached to stop/limit orders are also listed as pending orders in their own
            // right.
            IEnumerable<ApiStopLimitOrderDTO> attachedToStopLimitOrders = stopLimitOrders.SelectMany(e => e.GetAttachedOrders()).ToArray();

            var pendingOrders = stopLimitOrders
                .Concat(attachedToTrades)
                .Concat(attachedToStopLimitOrders)
                .Where(e => e != null)
                .Select(e => new PendingOrder(e)).ToArray();
            
            // Null for non-DMA clients or when there are no execution reports, and passed on
            // unchanged to the DMA collection.
            var dmaPendingOrders = dmaOrdersResponse?.ExecutionReports?.Where(e => e != null)
                .Select(e => new DmaPendingOrder(e)).ToArray();
            
            // Positions get the market dictionary, which pending orders do not receive.
            _positions.UpdatePositions(tradeOrders, initialRead, markets);
            _orders.UpdatePendingOrders(initialRead, pendingOrders);
            _dmaOrders.UpdatePendingOrders(initialRead, dmaPendingOrders);

            // Published only after all three collections are updated, so subscribers see a
            // consistent snapshot.
            RaiseOrdersChangedEvent();
        }

        private static IEnumerable<int> GetMarketIds(ListActiveDmaOrdersResponseDTO dmaOrdersResponse)
        {
            // An empty report list yields no ids; otherwise each market id appears once.
            if (dmaOrdersResponse.ExecutionReports.IsEmpty())
            {
                return Enumerable.Empty<int>();
            }

            return dmaOrdersResponse.ExecutionReports.Select(e => e.MarketId).Distinct();
        }

        private static IEnumerable<int> GetMarketIds(ListActiveOrdersResponseDTO ordersResponse)
        {
            // Ids come from both the order itself and anything it references via GetMarkets, with
            // duplicates removed.
            if (ordersResponse.ActiveOrders.IsEmpty())
            {
                return Enumerable.Empty<int>();
            }

            return ordersResponse.ActiveOrders.SelectMany(GetMarkets).Distinct();
        }

        private static IEnumerable<int> GetMarkets(ApiActiveOrderDTO dto)
        {
            // A null dto, or one with neither order kind, adds no ids. When both are present, the
            // stop/limit order's markets are used.
            if (dto?.StopLimitOrder == null && dto?.TradeOrder == null)
            {
                return Enumerable.Empty<int>();
            }

            return dto.StopLimitOrder == null ? dto.TradeOrder.GetMarkets() : dto.StopLimitOrder.GetMarkets();
        }
    }
}
