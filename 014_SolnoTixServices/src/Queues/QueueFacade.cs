/*
 * Turns each call into a request object taken from the service locator, copies the arguments and
 * the caller's result and error callbacks onto it, and hands it to one of two request queues with
 * a priority. No method waits for or returns an outcome: each one returns as soon as the request
 * is enqueued, and results or errors come back later through the OnResult and OnError delegates
 * stored on the request. Market subscribe and unsubscribe calls and ProcessRequest use the second
 * queue, every other instance method uses the first, and ClearQueue empties both. A few methods
 * read the session manager when they are called, so those requests carry the account, user or
 * session that was current at enqueue time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Queues.Requests.Trade;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using AllocationProfilesResponseDTO = SolnoTix.Services.DataObjects.Responses.AllocationProfilesResponseDTO;
using SaveProfileRequestDTO = SolnoTix.Services.DataObjects.Requests.SaveProfileRequestDTO;
using SaveProfileResponseDTO = SolnoTix.Services.DataObjects.Responses.SaveProfileResponseDTO;

namespace SolnoTix.Services.Queues
{
    public class QueueFacade : IQueueFacade
    {
        #region Initialization

        /// <summary>
        /// Static and tied to no instance, so it can run before the container has built a facade.
        /// It uses neither queue: it creates its own session client against the live API address
        /// and calls the version endpoint with the configured app key. The TimeSpan arguments are
        /// days, hours, minutes and seconds, so (0, 0, 0, 20) is a 20 second timeout. The version
        /// result is not kept.
        /// </summary>
        public static void Init()
        {
            var initial
                = SessionServiceClient.Create(Config.Default.Links.LiveAPIUrl, new TimeSpan(0, 0, 0, 20));
            initial.GetVersionInformation(Config.Default.AppKey);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Trading requests go to the queue registered as "PellaLixRequestQueue". Streaming and
        /// subscription requests go to the "SingleThreadRequestQueue". Any null dependency fails at
        /// construction time, not at the first call.
        /// </summary>
        public QueueFacade(
            [Inject("PellaLixRequestQueue")] IRequestQueue pellaLixQueue,
            [Inject("SingleThreadRequestQueue")] IRequestQueue lsQueue,
            ISessionManager sessionManager,
            IServiceLocator container)
        {
            // The checks run in parameter order, so when several arguments are null the exception
            // names the first one only.
            if (pellaLixQueue == null)
                throw new ArgumentNullException("pellaLixQueue");
            if (lsQueue == null)
                throw new ArgumentNullException("lsQueue");
            if (sessionManager == null)
                throw new ArgumentNullException("sessionManager");
            if (container == null)
                throw new ArgumentNullException("container");

            // The trading queue is stored as _queue, and most methods below enqueue on it;
            // _lsQueue is used only by the subscription methods and ProcessRequest.
            _queue = pellaLixQueue;
            _lsQueue = lsQueue;
            _sessionManager = sessionManager;
            _container = container;
        }

        #endregion

        #region Public

        public void SubmitFeedback(FeedbackType feedbackType, string comments,
            Action<FeedbackSubmitResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            // Requests come from the container rather than from new, so their lifetime and their
            // injected dependencies depend on how each request type is registered. Every method
            // below follows the same resolve, fill, enqueue pattern.
            var request = _container.GetInstance<SubmitFeedbackRequest>();

            request.Comments = comments;
            request.FeedbackType = feedbackType;
            request.OnResult = onResult;
            request.OnError = onError;

            // Feedback is background work, so it goes in at Low priority behind any High trading
            // request already waiting.
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ClientMessageReply(int messageId, bool isTextResponse, string textResponse, Action<ClientMessageReplyResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ClientMessageReplyRequest>();

            request.IsTextResponse = isTextResponse;
            // A null reply text becomes an empty string, so the request never carries null text,
            // even when IsTextResponse is false.
            request.TextResponse = textResponse ?? String.Empty;
            request.MessageId = messageId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetClientMessages(int cultureId, Action<ClientMessagesResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetClientMessagesRequest>();

            request.CultureId = cultureId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetNewsDetail(string source, string storyId,
           Action<GetNewsDetailResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetNewsDetailRequest>();

            request.Source = source;
            request.StoryId = storyId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ListNewsHeadlines(ListNewsHeadlinesRequestDTO request,
           Action<ListNewsHeadlinesResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var queueRequest = _container.GetInstance<ListNewsHeadlinesRequest>();

            queueRequest.Request = request;
            queueRequest.OnResult = onResult;
            queueRequest.OnError = onError;

            _queue.Enqueue(queueRequest, RequestPriority.Low);
        }

        public void ListMarketInformationSearch(string namePattern, Action<ListMarketInformationResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListMarketInformationSearchRequest>();

            // Both search flags are fixed to true here; the caller controls only the name pattern,
            // unlike ListCdfMarkets, which also sends the active client account.
            request.CdfProductType = true;
            request.SearchByMarketName = true;
            request.OnError = onError;
            request.OnResult = onResult;
            request.NamePattern = namePattern;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ListOpenPositions(Action<ListOpenPositionsResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListOpenPositionsRequest>();

            request.OnResult = onResult;
            request.OnError = onError;
            // The account id is read when the call is made, not when the queue runs the request.
            // If ActiveClientAccount is null, this dereference throws on the caller's thread and
            // nothing is enqueued.
            request.ClientAccountId = _sessionManager.ActiveClientAccount.ClientAccountId;
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void Login(System.Threading.CancellationToken cancellationToken, string userName, string password, Action<CreateSessionResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<LoginRequest>();

            // The token travels with the request, so it can be cancelled while the request is
            // still waiting in the queue. How it is honoured is up to the queue and the request.
            request.CancellationToken = cancellationToken;
            request.UserName = userName;
            request.Password = password;
            request.OnError = onError;
            request.OnResult = onResult;
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void Logout(Action<SessionDeletionResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<LogoutRequest>();

            // User name and session id are read now, so a session change after this call does not
            // alter which session the logout names.
            request.UserName = _sessionManager.LogonUserName;
            request.SessionId = _sessionManager.SessionId;
            request.OnError = onError;
            request.OnResult = onResult;
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void Order(NewStopLimitOrderRequestDTO order, 
            Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<OrderRequest>();

            request.OnError = onError;
            request.OnResult = onResult;
            request.Order = order;

            // High priority lets a new stop or limit order go ahead of Low and Normal requests
            // already in the queue. Trade, CancelOrder, UpdateTrade and UpdateOrder use the same
            // level.
            _queue.Enqueue(request, RequestPriority.High);
        }

        public void Trade(NewTradeOrderRequestDTO order, 
            Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<TradeRequest>();

            request.OnError = onError;
            request.OnResult = onResult;
            request.Order = order;

            _queue.Enqueue(request, RequestPriority.High);
        }

        public void CancelOrder(int orderId, int tradingAccountId, 
            Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<CancelOrderRequest>();

            request.OnError = onError;
            request.OnResult = onResult;
            // The caller passes only the two ids, and the cancel DTO is built from them, so a
            // caller cannot set any other field on it.
            request.Order = new CancelOrderRequestDTO { OrderId = orderId, TradingAccountId = tradingAccountId };

            _queue.Enqueue(request, RequestPriority.High);
        }

        public void TagLookup(Action<MarketInformationTagLookupResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<TagLookupRequest>();

            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetPriceTicks(int marketId, int tickCount, Action<GetPriceTickResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetPriceTicksRequest>();

            request.MarketId = marketId;
            request.TickCount = tickCount;
            request.OnError = onError;
            request.OnResult = onResult;

            // Normal priority puts price data between the High trading requests and the Low
            // background requests. GetPriceBars uses the same level.
            _queue.Enqueue(request, RequestPriority.Normal);
        }

        public void GetPriceBars(int marketId, PeriodType periodType, PriceType priceType, int itemCount,
            Action<MarketHistoryDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetPriceBarsRequest>();

            request.MarketId = marketId;
            int span;
            IntervalType interval;
            // The PeriodType extension splits the chart period into an interval kind and a span
            // count. The request gets only that pair, never periodType itself, so supporting a new
            // period means extending GetIntervalInfo.
            periodType.GetIntervalInfo(out interval, out span);
            request.Interval = interval;
            request.Span = span;
            request.PriceType = priceType;
            request.ItemCount = itemCount;
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Normal);
        }

        public void GetTradingAccounts(System.Threading.CancellationToken cancellationToken, Action<AccountInformationResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetClientAndTradingAccountRequest>();

            request.CancellationToken = cancellationToken;
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetSupportedLaguages(System.Threading.CancellationToken cancellationToken, Action<ApiLookupResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetLookupsRequest>();
            
            request.CancellationToken = cancellationToken;
            // Both the culture id and the lookup name are fixed constants here, so this is a
            // narrower form of GetSystemLookups and uses the same request type.
            request.CultureId = 0;
            request.Lookup = "culture";
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetSystemLookups(int cultureId, SystemLookupType lookup, RequestPriority priority, System.Threading.CancellationToken cancellationToken, Action<ApiLookupResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetLookupsRequest>();
            
            request.CancellationToken = cancellationToken;
            request.CultureId = cultureId;
            // The enum member's name becomes the lookup string, so renaming a SystemLookupType
            // member changes what this request sends.
            request.Lookup = lookup.ToString();
            request.OnError = onError;
            request.OnResult = onResult;

            // This is the only method in the facade where the caller picks the priority.
            _queue.Enqueue(request, priority);
        }

        public void ListCdfMarkets(string namePattern, Action<ListCfdMarketsResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListCfdMarketsRequest>();

            // Same rule as ListOpenPositions: the active client account must be set before the
            // call, or the dereference throws before anything is enqueued.
            request.ClientAccountId = _sessionManager.ActiveClientAccount.ClientAccountId;
            request.NamePattern = namePattern;
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ListTradeHistory(int maxResults, int? clientAccountId,
            Action<ListTradeHistoryResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListTradeHistoryRequest>();

            // A null account id is passed through unchanged; the facade does not fall back to the
            // session's active account here.
            request.ClientAccountId = clientAccountId;
            request.MaxResults = maxResults;
            request.OnResult = onResult;
            request.OnError = onError;
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ListStopLimitOrderHistory(int maxResults, int? clientAccountId, 
            Action<ListStopLimitOrderHistoryResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListStopLimitOrderHistoryRequest>();

            request.ClientAccountId = clientAccountId;
            request.MaxResults = maxResults;
            request.OnResult = onResult;
            request.OnError = onError;
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void SimulateTrade(NewTradeOrderRequestDTO order, 
            Action<ApiSimulateTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<SimulateTradeRequest>();

            request.Order = order;
            request.OnResult = onResult;
            request.OnError = onError;

            // It takes the same DTO as Trade but is enqueued at Low, not High, so a simulation
            // waits behind pending trading and price requests.
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetOrder(int orderId, 
            Action<GetOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetOrderRequest>();

            request.OrderId = orderId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetOpenPosition(int orderId, 
            Action<GetOpenPositionResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetOpenPositionRequest>();

            request.OrderId = orderId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void UpdateTrade(UpdateTradeOrderRequestDTO order, 
            Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<UpdateTradeRequest>();

            request.Order = order;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.High);
        }

        public void UpdateOrder(UpdateStopLimitOrderRequestDTO order, 
            Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<UpdateOrderRequest>();

            request.Order = order;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.High);
        }

        public void LoadMissingMarkets(int[] missingMarkets, 
            Action<ListMarketInformationResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<LoadMissingMarketsRequest>();

            // The ids are passed as given; the facade does not check them for duplicates or for
            // being empty.
            request.MarketIds = missingMarkets;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void SearchMarketsWithTags(SearchWithTagsParams p,
            Action<MarketInformationSearchWithTagsResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<SearchWithTagsRequest>();

            request.Params = p;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void FullSearchMarketsWithTags(FullSearchWithTagsParams p,
           Action<FullMarketInformationSearchWithTagsResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<FullSearchWithTagsRequest>();

            request.Params = p;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void DeleteWatchlist(int watchlistId, 
            Action<ApiDeleteWatchlistResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<DeleteWatchlistRequest>();

            request.OnResult = onResult;
            request.OnError = onError;
            // The caller passes only the watchlist id, and the delete DTO is built from it.
            request.Watchlist = new ApiDeleteWatchlistRequestDTO { WatchlistId = watchlistId };
            
            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetWatchlists(Action<ListWatchlistResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetWatchlistsRequest>();

            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void SaveWatchlist(ApiClientAccountWatchlistDTO watchlist, 
            Action<ApiSaveWatchlistResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<SaveWatchlistRequest>();

            request.Watchlist = watchlist;
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void SaveWatchlists(IEnumerable<ApiClientAccountWatchlistDTO> watchlists,
            Action<ListWatchlistResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<SaveWatchListsRequest>();

            // The sequence is stored as given, so it is not enumerated until the request itself
            // reads it.
            request.Watchlists = watchlists;
            request.OnError = onError;
            request.OnResult = onResult;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetServerSettings(System.Threading.CancellationToken cancellationToken, int cultureId, 
            Action<INameValuePair<string>[]> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetServerSettingsRequest>();

            request.CancellationToken = cancellationToken;
            request.CultureId = cultureId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void ListActiveOrders(int? tradingAccountId, 
            Action<ListActiveOrdersResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<ListActiveOrdersRequest>();

            request.TradingAccountId = tradingAccountId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        /// <summary>
        /// Caller-built requests go straight onto the subscription queue with no container lookup
        /// and no callbacks set here, so the caller must fill in whatever the request needs. The
        /// default priority is Low.
        /// </summary>
        public void ProcessRequest(IRequest request, RequestPriority priority = RequestPriority.Low)
        {
            _lsQueue.Enqueue(request, priority);
        }

        public void GetVersionInformation(System.Threading.CancellationToken cancellationToken, Action<GetVersionInformationResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetVersionInformationRequest>();
            request.CancellationToken = cancellationToken;
            // The app key comes from configuration, the same value Init sends, so callers cannot
            // ask about another key.
            request.AppKey = Config.Default.AppKey;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetExistingProfiles(int? tradingAccountId, Action<AllocationProfilesResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetExistingProfilesRequest>();
            request.TradingAccountId = tradingAccountId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        public void GetManagedClients(int? tradingAccountId, Action<GetManagedClientsResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<GetManagedClientsRequest>();
            request.TradingAccountId = tradingAccountId;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);

        }

        public void SaveProfile(SaveProfileRequestDTO profile, Action<SaveProfileResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = _container.GetInstance<SaveProfileRequest>();

            request.Profile = profile;
            request.OnResult = onResult;
            request.OnError = onError;

            _queue.Enqueue(request, RequestPriority.Low);
        }

        /// <summary>
        /// Pending requests on both queues are dropped, the trading queue first, and nothing here
        /// invokes their callbacks.
        /// </summary>
        public void ClearQueue()
        {
            this._queue.Clear();
            this._lsQueue.Clear();
        }

        public void SubscribeMarket(int id)
        {
            // Subscription requests set no OnResult or OnError and use the Enqueue overload
            // without a priority, so the queue's default applies.
            var request = this._container.GetInstance<SubscribeMarketRequest>();
            request.MarketId = id;
            this._lsQueue.Enqueue(request);
        }

        public void UnsubscribeMarket(int id)
        {
            var request = this._container.GetInstance<UnSubscribeMarketRequest>();
            request.MarketId = id;
            this._lsQueue.Enqueue(request);
        }

        public void SubscribeMarkets(int[] ids)
        {
            var request = this._container.GetInstance<SubscribeMarketsRequest>();
            // The batch subscribe request takes its ids through Markets, while the batch
            // unsubscribe request uses MarketIds.
            request.Markets = ids;
            this._lsQueue.Enqueue(request);
        }

        public void UnsubscribeMarkets(int[] ids)
        {
            var request = this._container.GetInstance<UnSubscribeMarketsRequest>();
            request.MarketIds = ids;
            this._lsQueue.Enqueue(request);
        }

        public void ChangePassword(string password, string newPassword, Action<bool> onResult, Action<ErrorDTO> onError)
        {
            // Both the current and the new password ride on the request until the queue runs it.
            // The call uses the Enqueue overload without a priority, as do all the account,
            // preference, translation and alert methods below.
            var request = this._container.GetInstance<ChangePasswordRequest>();
            request.NewPassword = newPassword;
            request.Password = password;
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void GetClientAccountMargin(Action<SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetClientAccountMarginRequest>();
            // The result type is the mapped ClientAccountMarginDTO from the Mappers namespace, not
            // a raw response DTO.
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void GetManagedClientAccountsMargin(Action<GetManagedClientAccountsMarginResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetManagedClientAccountsMarginRequest>();
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void DeleteProfile(DeleteProfileRequestDTO dto, Action<DeleteProfileResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<DeleteProfileRequest>();
            // The caller's DTO is stored as the request's Profile, which is the same property
            // SaveProfile fills.
            request.Profile = dto;
            request.OnResult = onResult;
            request.OnError = onError;
            this._queue.Enqueue(request);
        }

        public void GetClientPreference(ClientPreferenceType preferenceType, Action<object> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetClientPreferenceRequest>();
            request.PreferenceType = preferenceType;
            request.OnResult = onResult;
            request.OnError = onError;
            // UseUiThread is switched off for the three client preference requests only; every
            // other method leaves each request type's own setting in place.
            request.UseUiThread = false;

            this._queue.Enqueue(request);
        }

        public void GetClientPreferences(ClientPreferenceType[] preferenceTypes, Action<ClientPreferenceDTO[]> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetClientPreferencesRequest>();
            // All the preference types are sent in one request, and the callback receives an array
            // of preference DTOs instead of one object per type.
            request.PreferenceTypes = preferenceTypes;
            request.OnResult = onResult;
            request.OnError = onError;
            request.UseUiThread = false;

            this._queue.Enqueue(request);
        }

        public void SaveClientPreference(ClientPreferenceType preferenceType, object preferenceValue, Action<bool> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<SaveClientPreferenceRequest>();
            request.PreferenceType = preferenceType;
            // The value is typed as object, so the facade checks nothing about whether it matches
            // preferenceType.
            request.PreferenceValue = preferenceValue;
            request.OnError = onError;
            request.OnResult = onResult;
            request.UseUiThread = false;

            this._queue.Enqueue(request);
        }

        public void GetTranslation(string key, Action<string> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetTranslationRequest>();
            // The key is passed as given, with no null or empty check, and the callback receives a
            // plain string.
            request.Key = key;
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void GetPriceAlerts(Action<PriceAlertResponseDTO> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<GetPriceAlertsRequest>();
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void DeletePriceAlert(int id, Action<bool> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<DeletePriceAlertRequest>();
            // The callback gets only a bool, not the alert itself.
            request.AlertId = id;
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }

        public void SavePriceAlert(SaveAlertRequestDTO alert, Action<int> onResult, Action<ErrorDTO> onError)
        {
            var request = this._container.GetInstance<SavePriceAlertRequest>();
            // The callback receives an int rather than a response DTO.
            request.Alert = alert;
            request.OnResult = onResult;
            request.OnError = onError;

            this._queue.Enqueue(request);
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Queue for trading, account, lookup, preference and alert requests; it is cleared by
        /// ClearQueue along with _lsQueue.
        /// </summary>
        private readonly IRequestQueue _queue;
        /// <summary>
        /// Queue for market subscribe and unsubscribe requests and for anything passed to
        /// ProcessRequest.
        /// </summary>
        private readonly IRequestQueue _lsQueue;
        /// <summary>
        /// Read only for the active client account id, logon user name and session id, always at
        /// the moment a request is built.
        /// </summary>
        private readonly ISessionManager _sessionManager;
        /// <summary>
        /// Resolves a request object for each call; the facade never constructs requests itself.
        /// </summary>
        private readonly IServiceLocator _container;

        #endregion
    }
}
