/*
 * Forwards trading, market-data, account, alert and preference requests to the service Channel
 * inherited from the base class. It builds request DTOs from the arguments and from Session
 * (ClientAccountId, ActiveTradingAccount). Calls flagged IsDmaMarket go to DmaTradingClient
 * instead. Non-DMA order requests go through SendOrderRequest, which fills in the trading account
 * ID before sending. Most channel tasks are returned through WithExceptionWrapping, and a few are
 * first passed through RepeatCall.
 */
#define CODE_ANALYSIS
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.DateTimeManagement;
using IxneDor.Helpers;
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Contracts;
using Prism.Events;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.ServiceModel.Security;
using System.Threading.Tasks;

namespace SolnoTix.Services.Server.Clients
{
    /// <summary>
    /// SuppressMessageAttribute is conditional on the CODE_ANALYSIS symbol, so this suppression is
    /// kept on the type only because of the #define at the top of the file; removing that define
    /// drops it.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "It's facade class")]
    public class TradingApiClient : TradingApiClientBase<ITradingApiClient>, Server.Clients.ITradingApiService
    {
        /// <summary>
        /// Receives every request whose DTO has IsDmaMarket set, plus the DMA-only listing,
        /// new-order and cancel calls; its tasks are returned as-is, without WithExceptionWrapping.
        /// </summary>
        private readonly DmaTradingClient _dmaTradingClient;
        private readonly ILogger _logger;

        /// <summary>
        /// Exposed unchanged for callers; it is assigned only in the constructor.
        /// </summary>
        public ITradingApiServiceV2 TradingApiV2 { get; private set; }

        /// <summary>
        /// The markets service arrives as a factory delegate and is handed straight to the base
        /// constructor together with session, registry and event aggregator.
        /// </summary>
        public TradingApiClient(IServerRegistry serverRegistry,
            IEventAggregator eventAggregator,
            ISession session,
            ILogger logger,
            Func<IMarketsService> marketsService,
            DmaTradingClient dmaTradingClient,
            ITradingApiServiceV2 tradingApiServiceV2)
            : base(session, serverRegistry, eventAggregator, marketsService)
        {
            _logger = logger;
            _dmaTradingClient = dmaTradingClient;

            TradingApiV2 = tradingApiServiceV2;
        }

        public Task<ApiKnockoutMinDistanceDTO> GetKnockoutMinDistance(int marketId)
        {
            // The market ID is sent to the channel as a string, formatted with the current culture
            // by int.ToString.
            return Channel.GetKnockoutMinDistance(marketId.ToString()).WithExceptionWrapping();
        }

        public Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets()
        {
            return Channel.GetConversionRateFxMarkets().WithExceptionWrapping();
        }

        public Task<ApiLogOnResponseDTO2FA> VerifyAuthCode(string token, string code)
        {
            // The token and code travel together in one request body here, whereas Verify2FaCode
            // below sends the token as a separate argument.
            return Channel.VerifyAuthCode(new ApiVerify2FaRequestDTO
            {
                Token = token,
                Code = code
            }).WithExceptionWrapping();
        }

        public Task<ApiTokenVerificationResponseDTO> Verify2FaCode(string token, string code)
        {
            // The token is passed beside the body, and the body carries only the code.
            return Channel.Verify2FaCode(token,
                new ApiTokenVerificationRequestDTO
                {
                    Code = code
                }).WithExceptionWrapping();
        }

        public Task<Api2FaCodeResponseDTO> Get2FaCode(string token, int contactId)
        {
            // The body carries only the contact ID; the token is a separate argument.
            return Channel.Get2FaCode(token,
                new Api2FaCodeRequestDTO
                {
                    ContactId = contactId
                }).WithExceptionWrapping();
        }

        public Task<GetMarketInformationResponseDTO> GetMarketInformation(int id)
        {
            return Channel.GetMarketInformation(id.ToString()).WithExceptionWrapping();
        }

        public async Task<bool> ChangePassword(string oldPassword, string newPassword)
        {
            // Every failure becomes false, so a caller cannot tell a rejected old password from a
            // network or server error, or from a server reply with IsPasswordChanged false.
            try
            {
                // The user name comes from Session, not from the caller, so the change always
                // applies to the signed-in user.
                var result = await Channel.ChangePassword(new ChangePasswordDTO
                {
                    UserName = Session.UserName,
                    Password = oldPassword,
                    NewPassword = newPassword
                });
                return result.IsPasswordChanged;
            }
            catch (MessageSecurityException ex)
            {
                // A message security fault is treated as a wrong old password and logged only at
                // Info level. This clause must stay before the general catch, because C# rejects a
                // specific catch that follows a catch of Exception.
                _logger.Info("Invalid old password", ex);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is logged as an error and swallowed.
                _logger.Error(ex);
                return false;
            }
        }

        public Task<ApiSimulateTradeOrderResponseDTO> SimulateTrade(NewTradeOrderRequestDTO request)
        {
            // The trading account ID is filled in by SendOrderRequest, which also applies
            // WithExceptionWrapping. Unlike Trade, there is no DMA branch, so a DMA request is
            // still simulated through the channel.
            return SendOrderRequest(request, Channel.SimulateTrade);
        }


        public Task<ClientMessageReplyResponseDTO> ClientMessageReply(int messageId, bool isTextResponse, string textResponse)
        {
            // A non-text reply is always sent as an acceptance with Accepted = true, and
            // textResponse is ignored in that case.
            if (!isTextResponse)
            {

                return Channel.ClientMessageReply(new ClientMessageAcceptReplyDTO
                {
                    ClientCommunicationId = messageId,
                    Accepted = true

                }).WithExceptionWrapping();
            }

            // The text reply carries the caller's text as OtherResponse and sets no acceptance
            // flag.
            return Channel.ClientMessageReply(new ClientMessageTextReplyDTO
            {
                ClientCommunicationId = messageId,
                OtherResponse = textResponse
            }).WithExceptionWrapping();
        }

        public Task<ClientMessageDTO[]> GetClientMessages(int cultureId)
        {
            // The lambda both awaits the call and extracts ClientCommunicationMessages, so
            // RepeatCall covers the whole call and the caller receives only the message array.
            return RepeatCall(async () =>
            {
                var result = await Channel.GetClientMessages(cultureId);
                return result.ClientCommunicationMessages;
            }).WithExceptionWrapping();
        }

        public Task<BannersResponseDTO> GetBanners(int cultureId)
        {
            // Session.ClientAccountId is read inside the lambda, so each call RepeatCall makes
            // reads the session value at that moment.
            return RepeatCall(() => Channel.GetBanners(cultureId, Session.ClientAccountId)).WithExceptionWrapping();
        }

        public Task<GetNewsDetailResponseDTO> GetNewsDetail(string source, string storyId)
        {
            return Channel.GetNewsDetail(source, storyId).WithExceptionWrapping();
        }

        public Task<ListNewsHeadlinesResponseDTO> ListNewsHeadlines(ListNewsHeadlinesRequestDTO request)
        {
            return Channel.ListNewsHeadlines(request).WithExceptionWrapping();
        }

        public Task<ListActiveOrdersResponseDTO> ListActiveOrders(int? tradingAccountId)
        {
            // A null trading account ID is passed through unchanged in the request DTO.
            return Channel.ListActiveOrders(new ListActiveOrdersRequestDTO { TradingAccountId = tradingAccountId }).WithExceptionWrapping();
        }

        public Task<ListActiveDmaOrdersResponseDTO> ListActiveDmaOrders(int? tradingAccountId)
        {
            // DMA orders are listed only through the DMA client, with no channel call.
            return _dmaTradingClient.ListActiveDmaOrders(tradingAccountId);
        }

        public Task<MarketInformationSearchWithoutTagsResponseDTO> FullSearchWithTags(
            string query,
            int tagId,
            bool searchByMarketCode,
            bool searchByMarketName,
            bool spreadProductType,
            bool cfdProductType,
            bool binaryProductType,
            bool includeOptions,
            int maxResults,
            bool useMobileShortName,
            int? tradingAccountId)
        {
            // The caller supplies the trading account ID explicitly, while the client account ID
            // always comes from Session.
            return Channel.FullSearchWithTags(query, tagId, searchByMarketCode, searchByMarketName, spreadProductType, cfdProductType, binaryProductType, includeOptions, maxResults, useMobileShortName, tradingAccountId, Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<MarketInformationSearchWithoutTagsResponseDTO> FullSearchMarketsWithTags(FullSearchWithTagsParams searchParams)
        {
            // This maps the parameter object onto the same channel call as FullSearchWithTags. The
            // trading account comes from the session's active account, and is null when there is
            // none.
            return Channel.FullSearchWithTags(
                searchParams.Query,
                searchParams.TagId,
                searchParams.SearchByMarketCode,
                searchParams.SearchByMarketName,
                searchParams.CheckSpreadProducts,
                searchParams.CheckCfdProducts,
                searchParams.CheckBinaryProductType,
                searchParams.CheckOptions,
                searchParams.MaxResults,
                searchParams.UseMobileShortName,
                Session.ActiveTradingAccount?.TradingAccountId,
                Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<MarketInformationSearchWithTagsResponseDTO> SearchMarketsWithTags(SearchWithTagsParams searchParams)
        {
            // SearchWithTags takes CFD before spread, the reverse of FullSearchWithTags, so these
            // positional arguments must follow its own parameter order.
            return SearchWithTags(
                searchParams.Query,
                searchParams.TagId,
                searchParams.CheckCfdProducts,
                searchParams.CheckSpreadProducts,
                searchParams.CheckOptions,
                searchParams.UseMobileShortName,
                searchParams.MaxResults,
                Session.ActiveTradingAccount?.TradingAccountId);
        }

        public Task<ListCfdMarketsResponseDTO> ListCfdMarkets(int clientAccountId)
        {
            // Apart from the client account ID and the active trading account, every argument is
            // fixed here.
            return Channel.ListCfdMarkets(null, null, clientAccountId, 500, false, false, Session.ActiveTradingAccount?.TradingAccountId).WithExceptionWrapping();
        }

        public Task<MarketInformationTagLookupResponseDTO> TagLookup()
        {
            return Channel.TagLookup().WithExceptionWrapping();
        }

        public Task<ApiClientApplicationMessageTranslationResponseDTO> GetServerSettings(int accountOperatorId, int cultureId)
        {
            // The request asks for every key that ServerSettings.GetAllKeys returns, then goes
            // through the overload below, so it shares the same RepeatCall handling.
            return GetServerSettings(new ApiClientApplicationMessageTranslationRequestDTO
            {
                InterestedTranslationKeys = SolnoTix.Services.Settings.ServerSettings.GetAllKeys(),
                CultureId = cultureId,
                AccountOperatorId = accountOperatorId
            });
        }

        public Task<ApiClientApplicationMessageTranslationResponseDTO> GetServerSettings(
            ApiClientApplicationMessageTranslationRequestDTO request)
        {
            return RepeatCall(() => Channel.GetClientApplicationMessageTranslation(request)).WithExceptionWrapping();
        }

        public Task<AccountInformationResponseDTO> GetClientAndTradingAccount()
        {
            // The method group is handed to RepeatCall, which can invoke it without any arguments.
            return RepeatCall(Channel.GetClientAndTradingAccount).WithExceptionWrapping();
        }

        public Task<GetPriceTickResponseDTO> GetPriceTicks(int marketId, int maxItemCount)
        {
            return Channel.GetPriceTicks(marketId.ToString(), maxItemCount).WithExceptionWrapping();
        }

        public Task<MarketHistoryDTO> GetPriceBars(int marketId, PeriodType periodType, int barsCount, PriceType priceType)
        {
            int span;
            IntervalType interval;
            // The period type is split into an interval enum and a numeric span, and both are sent
            // to the server.
            periodType.GetIntervalInfo(out interval, out span);

            // The enum names are upper-cased with the invariant culture, so the strings do not
            // change with the user's culture (for example, Turkish dotted and dotless i). The
            // numbers go as culture-formatted strings.
            return Channel.GetPriceBars(marketId.ToString(),
                interval.ToString().ToUpper(CultureInfo.InvariantCulture),
                barsCount.ToString(), span.ToString(), priceType.ToString().ToUpper(CultureInfo.InvariantCulture)).WithExceptionWrapping();
        }

        public Task<MarketHistoryDTO> GetBarHistoryBefore(int marketId, PeriodType periodType, int maxBarsCount,
            PriceType priceType, DateTime fromDate)
        {
            int span;
            IntervalType interval;
            // The same period decomposition as GetPriceBars is used. fromDate becomes a Unix
            // timestamp through ToUnixTimestamp.
            periodType.GetIntervalInfo(out interval, out span);

            return Channel.GetBarHistoryBefore(marketId.ToString(), interval.ToString().ToUpper(CultureInfo.InvariantCulture),
                maxBarsCount.ToString(), span.ToString(), priceType.ToString().ToUpper(CultureInfo.InvariantCulture),
                fromDate.ToUnixTimestamp()).WithExceptionWrapping();
        }

        public Task<MarketHistoryDTO> GetBarHistoryBetween(int marketId, PeriodType periodType, int maxBarsCount,
            PriceType priceType, DateRange range)
        {
            int span;
            IntervalType interval;
            // The interval and span are derived as in GetPriceBars.
            periodType.GetIntervalInfo(out interval, out span);

            string intervalStr = interval.ToString().ToUpper(CultureInfo.InvariantCulture);
            string priceTypeStr = priceType.ToString().ToUpper(CultureInfo.InvariantCulture);
            // Both ends are converted as given, so any time of day in the range is kept.
            long fromTs = range.From.ToUnixTimestamp();
            long toTs = range.To.ToUnixTimestamp();

            return Channel.GetBarHistoryBetween(marketId.ToString(), intervalStr,
                maxBarsCount.ToString(), span.ToString(), priceTypeStr,
                fromTs, toTs).WithExceptionWrapping();


        }

        /// <summary>
        /// This overload sends already formatted strings and a ready timestamp without conversion,
        /// so the caller is responsible for the upper-case interval and price type.
        /// </summary>
        public Task<MarketHistoryDTO> GetBarHistoryBefore(string marketId, string interval, string priceBars, string span,
            string priceType, long toTimestampUtc)
        {
            return Channel.GetBarHistoryBefore(marketId, interval, priceBars, span, priceType, toTimestampUtc).WithExceptionWrapping();
        }

        public Task<ListMarketInformationResponseDTO> ListMarketInformation(ListMarketInformationRequestDTO request)
        {
            // The caller's request is sent as given, and the client account ID from Session goes
            // alongside it.
            return Channel.ListMarketInformation(request, Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<ListMarketInformationResponseDTO> ListMarketInformation(int[] marketIds)
        {
            // The request is built from the IDs with the session's active trading account, which
            // is null when none is active.
            return Channel.ListMarketInformation(new ListMarketInformationRequestDTO { MarketIds = marketIds, TradingAccountId = Session.ActiveTradingAccount?.TradingAccountId }, Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<MarketInformationSearchWithTagsResponseDTO> SearchWithTags(string query, int tagId,
            bool cfdProductType, bool spreadProductType,
            bool includeOptions,
            bool useMobileShortName,
            int maxResults,
            int? tradingAccountId)
        {
            // Session.ClientAccountId is appended to the caller's arguments. SearchMarketsWithTags
            // reaches the channel only through this method.
            return Channel.SearchWithTags(query, tagId, cfdProductType, spreadProductType,
                includeOptions,
                useMobileShortName,
                maxResults,
                tradingAccountId,
                Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<ApiLookupResponseDTO> GetSystemLookup(SystemLookupType systemLookupType, int cultureId)
        {
            // The lookup type is sent as its enum member name, without case conversion.
            return Channel.GetSystemLookup(systemLookupType.ToString(), cultureId).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> Order(NewStopLimitOrderRequestDTO value)
        {
            // DMA markets go to the DMA client. Other orders get the trading account filled in by
            // SendOrderRequest before the channel Order call.
            if (value.IsDmaMarket)
            {
                return _dmaTradingClient.NewStopLimitDmaOrder(value);
            }

            return SendOrderRequest(value, Channel.Order).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO value)
        {
            // The same DMA split as Order is used, but the channel Trade call receives the order.
            if (value.IsDmaMarket)
            {
                return _dmaTradingClient.NewTradeDmaOrder(value);
            }

            return SendOrderRequest(value, Channel.Trade).WithExceptionWrapping();
        }

        public Task<DmaOrderResponseDTO> NewDmaOrder(NewDmaOrderRequestDTO order)
        {
            // This always goes to the DMA client, whatever the request contains.
            return _dmaTradingClient.NewDmaOrder(order);
        }

        public Task<GetOrderResponseDTO> GetOrder(int orderId)
        {
            return Channel.GetOrder(orderId.ToString()).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> CancelOrder(CancelOrderRequestDTO request)
        {
            // The same DMA split applies to cancellations. Non-DMA cancels also get their trading
            // account set from the market ID.
            if (request.IsDmaMarket)
            {
                return _dmaTradingClient.CancelOrder(request);
            }

            return SendOrderRequest(request, Channel.CancelOrder).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> CancelOrder(int orderId, int marketId, bool isDma = false)
        {
            // The request is built and sent through the DTO overload, so DMA routing still
            // applies. isDma defaults to false, which sends the cancel to the channel.
            return CancelOrder(new CancelOrderRequestDTO { MarketId = marketId, OrderId = orderId, IsDmaMarket = isDma });
        }

        public Task<CancelDmaOrderResponseDTO> CancelDmaOrder(string orderId, int marketId)
        {
            // The order ID is a string here, unlike the int used by the non-DMA cancel.
            return _dmaTradingClient.CancelDmaOrder(orderId, marketId);
        }

        public Task<ListTradeHistoryResponseDTO> ListTradeHistory(int? tradingAccountId, int maxResults)
        {
            return Channel.ListTradeHistory(tradingAccountId, maxResults).WithExceptionWrapping();
        }

        public Task<ListStopLimitOrderHistoryResponseDTO> ListStopLimitOrderHistory(int? tradingAccountId, int maxResults)
        {
            return Channel.ListStopLimitOrderHistory(tradingAccountId, maxResults).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> UpdateTrade(UpdateTradeOrderRequestDTO request)
        {
            // For DMA markets the trade update goes to the DMA client; otherwise it is sent
            // through SendOrderRequest to the channel UpdateTrade call.
            if (request.IsDmaMarket)
            {
                return _dmaTradingClient.UpdateTradeDmaOrder(request);
            }

            return SendOrderRequest(request, Channel.UpdateTrade).WithExceptionWrapping();
        }

        public Task<ApiTradeOrderResponseDTO> UpdateOrder(UpdateStopLimitOrderRequestDTO request)
        {
            // For DMA markets the stop/limit order update goes to the DMA client; otherwise it is
            // sent through SendOrderRequest to the channel UpdateOrder call.
            if (request.IsDmaMarket)
            {
                return _dmaTradingClient.UpdateStopLimitDmaOrder(request);
            }

            return SendOrderRequest(request, Channel.UpdateOrder).WithExceptionWrapping();
        }

        public Task<ListWatchlistResponseDTO> GetWatchlists()
        {
            return Channel.GetWatchlists().WithExceptionWrapping();
        }

        public Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request)
        {
            return Channel.SaveWatchlist(request).WithExceptionWrapping();
        }

        public Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(int watchlistId)
        {
            return Channel.DeleteWatchlist(new ApiDeleteWatchlistRequestDTO { WatchlistId = watchlistId }).WithExceptionWrapping();
        }

        public Task<AllocationProfilesResponseDTO> GetExistingProfiles(int? tradingAccountId)
        {
            return Channel.GetExistingProfiles(tradingAccountId).WithExceptionWrapping();
        }

        public Task<GetManagedClientsResponseDTO> GetManagedClients(int? tradingAccountId)
        {
            // The managed-client lookup is passed through RepeatCall; the profile calls around it
            // call the channel directly.
            return RepeatCall(() => Channel.GetManagedClients(tradingAccountId)).WithExceptionWrapping();
        }

        public Task<SaveProfileResponseDTO> SaveProfile(SaveProfileRequestDTO request)
        {
            return Channel.SaveProfile(request).WithExceptionWrapping();
        }

        public Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin()
        {
            return Channel.GetManagedClientAccountsMargin().WithExceptionWrapping();
        }

        public Task<ClientAccountMarginDTO> GetClientAccountMargin(int clientAccountId)
        {
            // This call is passed through RepeatCall, unlike GetManagedClientAccountsMargin above.
            return RepeatCall(() => Channel.GetClientAccountMargin(clientAccountId)).WithExceptionWrapping();
        }

        public Task DeleteProfile(int id)
        {
            return Channel.DeleteProfile(new DeleteProfileRequestDTO { Id = id }).WithExceptionWrapping();
        }

        public Task<GetClientPreferenceResponseDTO> GetClientPreference(GetClientPreferenceRequestDTO request)
        {
            return Channel.GetClientPreference(request).WithExceptionWrapping();
        }

        public Task<GetClientPreferencesResponseDto> GetClientPreferences(ClientPreferenceType[] preferenceTypes)
        {
            // Each preference type is sent as the string GetDescription returns for it, in input
            // order. An empty array produces an empty key list.
            return Channel.GetClientPreferences(new GetClientPreferencesRequestDto
            {
                Key = preferenceTypes
                    .Select(x => x.GetDescription())
                    .ToArray()
            }).WithExceptionWrapping();
        }

        public Task<SaveClientPreferenceResponseDTO> SaveClientPreference(SaveClientPreferenceRequestDTO request)
        {
            return Channel.SaveClientPreference(request).WithExceptionWrapping();
        }

        public Task<PriceAlertResponseDTO> GetPriceAlerts()
        {
            // Alerts are always fetched for the session's client account.
            return Channel.GetPriceAlerts(Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<int> SavePriceAlert(SaveAlertRequestDTO alert)
        {
            // The alert DTO is sent as given, with no session ID added, unlike the get and delete
            // calls.
            return Channel.SavePriceAlert(alert).WithExceptionWrapping();
        }

        public Task<bool> DeletePriceAlert(string alertId)
        {
            // The alert ID is paired with the session's client account ID.
            return Channel.DeletePriceAlert(alertId, Session.ClientAccountId).WithExceptionWrapping();
        }

        public Task<int> SaveUserActionMetrics(ApiStatisticsPerformanceRequestDTO request)
        {
            // The channel task is returned directly, without WithExceptionWrapping.
            return Channel.SaveUserActionMetrics(request);
        }
        
        /// <summary>
        /// Shared by every non-DMA order operation. The generic constraint guarantees the request
        /// has MarketId and TradingAccountId.
        /// </summary>
        private async Task<TResponse> SendOrderRequest<TResponse, TRequest>(TRequest requestDTO,
            Func<TRequest, Task<TResponse>> getRequest) where TRequest : TradingRequestDTO
        {
            // The account is looked up from the market before sending, so the lookup must finish
            // first.
            var tradingAccountId = await GetTradingAccount(requestDTO.MarketId);
            // This overwrites any TradingAccountId the caller set, and it changes the caller's own
            // DTO instance.
            requestDTO.TradingAccountId = tradingAccountId;
            // The channel method is invoked only after the ID is assigned. Public callers other
            // than SimulateTrade wrap the result in WithExceptionWrapping a second time.
            return await getRequest(requestDTO).WithExceptionWrapping();
        }
    }
}
