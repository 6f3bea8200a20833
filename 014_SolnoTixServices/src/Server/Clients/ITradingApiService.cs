/*
 * Declares the asynchronous client calls for the trading back end. They cover two-factor sign-in
 * checks, market data, search and price history, standard and DMA orders, account and margin data,
 * watchlists, price alerts, client preferences and allocation profiles. Every member returns a
 * Task, so callers await each call. The TradingApiV2 property gives a second interface that reuses
 * several of these method names with different parameters or result types, so the caller chooses a
 * surface by the signature it needs.
 */
namespace SolnoTix.Services.Server.Clients
{
    using System;
    using System.Threading.Tasks;
    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.DateTimeManagement;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Alerts;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Queues.Mappers.DataObjects;

    /// <summary>
    /// Defines the <see cref="ITradingApiService" />
    /// </summary>
    public interface ITradingApiService
    {
        #region Public Properties

        /// <summary>
        /// The V2 interface repeats names such as GetClientAccountMargin, SavePriceAlert and
        /// SaveClientPreference with other shapes. For example, its GetClientAccountMargin takes no
        /// account id, while the one declared here requires clientAccountId.
        /// </summary>
        ITradingApiServiceV2 TradingApiV2 { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new DMA order.
        /// </summary>
        /// <param name="order">The order<see cref="NewDmaOrderRequestDTO"/></param>
        /// <returns>The <see cref="Task{DmaOrderResponseDTO}"/></returns>
        Task<DmaOrderResponseDTO> NewDmaOrder(NewDmaOrderRequestDTO order);

        /// <summary>
        /// Get the minimum distance for a given market.
        /// </summary>
        /// <param name="marketId">The marketId<see cref="int"/></param>
        /// <returns>The <see cref="Task{ApiKnockoutMinDistanceDTO}"/></returns>
        Task<ApiKnockoutMinDistanceDTO> GetKnockoutMinDistance(int marketId);

        Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets();

        /// <summary>
        /// VerifyAuthCode and Verify2FaCode take the same token and code strings but return
        /// different DTOs: this one a log-on response, the next a token verification response.
        /// </summary>
        Task<ApiLogOnResponseDTO2FA> VerifyAuthCode(string token, string code);

        Task<ApiTokenVerificationResponseDTO> Verify2FaCode(string token, string code);

        /// <summary>
        /// Takes the same token string as the two verification calls above, plus an int contact id.
        /// </summary>
        Task<Api2FaCodeResponseDTO> Get2FaCode(string token, int contactId);

        Task<GetMarketInformationResponseDTO> GetMarketInformation(int id);

        Task<bool> ChangePassword(string oldPassword, string newPassword);

        Task<ClientMessageReplyResponseDTO> ClientMessageReply(int messageId, bool isTextResponse, string textResponse);

        /// <summary>
        /// Get a list of client messages.
        /// </summary>
        Task<ClientMessageDTO[]> GetClientMessages(int cultureId);

        Task<BannersResponseDTO> GetBanners(int cultureId);

        Task<GetNewsDetailResponseDTO> GetNewsDetail(string source, string storyId);

        /// <summary>
        /// Takes the same NewTradeOrderRequestDTO type as Trade, so one request object can be
        /// passed to either call.
        /// </summary>
        Task<ApiSimulateTradeOrderResponseDTO> SimulateTrade(NewTradeOrderRequestDTO request);

        Task<ListNewsHeadlinesResponseDTO> ListNewsHeadlines(ListNewsHeadlinesRequestDTO request);

        /// <summary>
        /// tradingAccountId is nullable, so callers may pass null. The DMA order, trade history,
        /// stop/limit history, profile and managed-client calls follow the same pattern.
        /// </summary>
        Task<ListActiveOrdersResponseDTO> ListActiveOrders(int? tradingAccountId);

        Task<ListActiveDmaOrdersResponseDTO> ListActiveDmaOrders(int? tradingAccountId);

        Task<MarketInformationTagLookupResponseDTO> TagLookup();

        /// <summary>
        /// This overload takes the operator and culture ids directly. The next overload takes them
        /// wrapped in a request DTO, and both return the same response type.
        /// </summary>
        Task<ApiClientApplicationMessageTranslationResponseDTO> GetServerSettings(int accountOperatorId, int cultureId);

        Task<ApiClientApplicationMessageTranslationResponseDTO> GetServerSettings(ApiClientApplicationMessageTranslationRequestDTO request);

        Task<AccountInformationResponseDTO> GetClientAndTradingAccount();

        Task<GetPriceTickResponseDTO> GetPriceTicks(int marketId, int maxItemCount);

        /// <summary>
        /// Fetches a fixed count of bars, barsCount, for one period and price type. The two calls
        /// after it instead bound the history by a DateRange or by a fromDate, and cap the result
        /// with maxBarsCount.
        /// </summary>
        Task<MarketHistoryDTO> GetPriceBars(int marketId, SolnoTix.Charts.Services.Enums.PeriodType periodType, int barsCount, PriceType priceType);

        /// <summary>
        /// The DateRange sets both ends of the window, and maxBarsCount limits how many bars come
        /// back inside it.
        /// </summary>
        Task<MarketHistoryDTO> GetBarHistoryBetween(int marketId, SolnoTix.Charts.Services.Enums.PeriodType periodType, int maxBarsCount, PriceType priceType, DateRange range);

        /// <summary>
        /// Only an upper time limit is given, fromDate, so maxBarsCount alone limits how far back
        /// the result reaches.
        /// </summary>
        Task<MarketHistoryDTO> GetBarHistoryBefore(int marketId, SolnoTix.Charts.Services.Enums.PeriodType periodType, int maxBarsCount, PriceType priceType, DateTime fromDate);

        Task<ListMarketInformationResponseDTO> ListMarketInformation(ListMarketInformationRequestDTO request);

        /// <summary>
        /// This overload takes raw market ids instead of a ListMarketInformationRequestDTO and
        /// returns the same response type.
        /// </summary>
        Task<ListMarketInformationResponseDTO> ListMarketInformation(int[] marketIds);

        /// <summary>
        /// Search markets with tags.
        /// </summary>
        /// <returns> Returns a <see cref="MarketInformationSearchWithTagsResponseDTO" /> of search information.</returns>
        /// <param name="query">The query.</param>
        /// <param name="tagId">The tag id.</param>
        /// <param name="maxResults">The max results.</param>
        /// <param name="cfdProductType">if set to <c>true</c> [CFD product type].</param>
        /// <param name="spreadProductType">if set to <c>true</c> [spread product type].</param>
        /// <param name="includeOptions">if set to <c>true</c> [include options].</param>
        Task<MarketInformationSearchWithTagsResponseDTO> SearchWithTags(
            string query,
            int tagId,
            bool cfdProductType,
            bool spreadProductType,
            bool includeOptions,
            bool useMobileShortName,
            int maxResults,
            int? tradingAccountId);

        /// <summary>
        /// Full text search markets with or without tags.
        /// </summary>
        Task<MarketInformationSearchWithoutTagsResponseDTO> FullSearchMarketsWithTags(FullSearchWithTagsParams searchParams);

        /// <summary>
        /// Search markets with or without tags.
        /// </summary>
        Task<MarketInformationSearchWithTagsResponseDTO> SearchMarketsWithTags(SearchWithTagsParams searchParams);

        /// <summary>
        /// List all the CFD markets.
        /// </summary>
        /// <returns> Returns a <see cref="ListCfdMarketsResponseDTO" />.</returns>
        /// <param name="clientAccountId">The client account id.</param>
        Task<ListCfdMarketsResponseDTO> ListCfdMarkets(int clientAccountId);

        Task<ApiLookupResponseDTO> GetSystemLookup(SystemLookupType systemLookupType, int cultureId);

        /// <summary>
        /// Order takes a stop/limit request and Trade takes a trade request. Both return
        /// ApiTradeOrderResponseDTO, as do the CancelOrder overloads, UpdateTrade and UpdateOrder.
        /// </summary>
        Task<ApiTradeOrderResponseDTO> Order(NewStopLimitOrderRequestDTO value);

        Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO value);

        Task<GetOrderResponseDTO> GetOrder(int orderId);

        Task<ApiTradeOrderResponseDTO> CancelOrder(CancelOrderRequestDTO request);

        /// <summary>
        /// The default for isDma lives on the interface declaration. In C# the default is taken
        /// from the static type at the call site, so a call through ITradingApiService that omits
        /// isDma passes false.
        /// </summary>
        Task<ApiTradeOrderResponseDTO> CancelOrder(int orderId, int marketId, bool isDma = false);

        /// <summary>
        /// DMA orders are identified here by a string orderId, unlike the int orderId taken by
        /// CancelOrder and GetOrder.
        /// </summary>
        Task<CancelDmaOrderResponseDTO> CancelDmaOrder(string orderId, int marketId);

        Task<ListTradeHistoryResponseDTO> ListTradeHistory(int? tradingAccountId, int maxResults);

        Task<ListStopLimitOrderHistoryResponseDTO> ListStopLimitOrderHistory(int? tradingAccountId, int maxResults);

        Task<ApiTradeOrderResponseDTO> UpdateTrade(UpdateTradeOrderRequestDTO request);

        Task<ApiTradeOrderResponseDTO> UpdateOrder(UpdateStopLimitOrderRequestDTO request);

        Task<ListWatchlistResponseDTO> GetWatchlists();

        Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request);

        Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(int watchlistId);

        Task<AllocationProfilesResponseDTO> GetExistingProfiles(int? tradingAccountId);

        Task<GetManagedClientsResponseDTO> GetManagedClients(int? tradingAccountId);

        Task<SaveProfileResponseDTO> SaveProfile(SaveProfileRequestDTO request);

        Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin();

        Task<ClientAccountMarginDTO> GetClientAccountMargin(int clientAccountId);

        /// <summary>
        /// Returns a plain Task, so callers get completion but no result value.
        /// </summary>
        Task DeleteProfile(int id);

        Task<GetClientPreferenceResponseDTO> GetClientPreference(GetClientPreferenceRequestDTO request);

        Task<GetClientPreferencesResponseDto> GetClientPreferences(ClientPreferenceType[] preferenceTypes);

        Task<SaveClientPreferenceResponseDTO> SaveClientPreference(SaveClientPreferenceRequestDTO request);

        Task<PriceAlertResponseDTO> GetPriceAlerts();

        /// <summary>
        /// Saving an alert yields an int, while DeletePriceAlert identifies an alert by a string.
        /// </summary>
        Task<int> SavePriceAlert(SaveAlertRequestDTO alert);

        Task<bool> DeletePriceAlert(string alertId);

        Task<int> SaveUserActionMetrics(ApiStatisticsPerformanceRequestDTO request);
        #endregion
    }
}
