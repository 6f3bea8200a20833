/*
 * Declares the WCF REST contract through which this program calls a remote trading API over HTTP
 * with JSON. It covers market data and search, price history, orders and trades, two-factor
 * session steps, client messages and banners, news, watchlists, allocation profiles, margin,
 * preferences, price alerts and performance statistics. Each method maps to one HTTP verb and URI
 * template, and placeholders in the path and query are filled from parameters with the same names.
 * Any parameter not named in the template is sent as the unwrapped JSON body. Every operation
 * returns a Task of its response type and declares ErrorDTO as its fault detail.
 */
namespace SolnoTix.Services.Server.Contracts
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Alerts;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using Server.Behaviors;

    /// <summary>
    /// Marked as a service contract so a WCF channel factory can build a client from it. Because it
    /// inherits IDisposable, callers can release that client with a using block.
    /// MessageLoggerBehavior is on every operation below except SaveUserActionMetrics.
    /// FaultContract(ErrorDTO) on each one lets a caller catch FaultException&lt;ErrorDTO&gt; and
    /// read the server's error detail.
    /// </summary>
    [ServiceContract]
    public interface ITradingApiClient : IDisposable
    {
        /// <summary>
        /// GET with marketId placed in a path segment, relative to the endpoint base address. For
        /// example, marketId "400" gives /market/400/knockout/mindistance. No query string and no
        /// body are sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{marketId}/knockout/mindistance")]
        [MessageLoggerBehavior]
        Task<ApiKnockoutMinDistanceDTO> GetKnockoutMinDistance(string marketId);

        /// <summary>
        /// Parameterless GET to a fixed URI, so every call sends the same request and only the
        /// server's reply varies.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/conversionratefxmarkets")]
        [MessageLoggerBehavior]
        Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets();

        // 2FA
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST", 
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/Session/2FA/VerifyAuthCode")]
        [MessageLoggerBehavior]
        Task<ApiLogOnResponseDTO2FA> VerifyAuthCode(ApiVerify2FaRequestDTO verify2FaDTO);

        /// <summary>
        /// token fills the path segment, and tokenVerificationDTO, the only parameter not named in
        /// the template, becomes the raw JSON body. Bare style allows at most one such body
        /// parameter, so any new argument added here must also get a placeholder in the URI
        /// template.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST", 
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/Session/2FA/Token/{token}/Verification/")]
        [MessageLoggerBehavior]
        Task<ApiTokenVerificationResponseDTO> Verify2FaCode(string token, ApiTokenVerificationRequestDTO tokenVerificationDTO);

        /// <summary>
        /// Same shape as Verify2FaCode, with token in the path and codeRequestDTO as the unwrapped
        /// JSON body. It posts to the Code segment instead of Verification and returns a different
        /// response type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST", 
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/Session/2FA/Token/{token}/Code/")]
        [MessageLoggerBehavior]
        Task<Api2FaCodeResponseDTO> Get2FaCode(string token, Api2FaCodeRequestDTO codeRequestDTO);

        /// <summary>
        /// POST whose JSON body is the whole ChangePasswordDTO. The template has no placeholders,
        /// so nothing from the request travels in the URI.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/Session/ChangePassword"
        )]
        [MessageLoggerBehavior]
        Task<ChangePasswordResponseDTO> ChangePassword(ChangePasswordDTO request);


        /// <summary>
        /// The two ClientMessageReply overloads share a C# name and the same POST URI. WCF requires
        /// operation names to be unique within a contract, so the explicit Name values keep them
        /// apart. The compile-time type of the caller's argument picks the overload, and that DTO
        /// alone decides the body's shape.
        /// </summary>
        [OperationContract(Name = "ClientMessageAcceptReply")]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Bare,
           UriTemplate = "/message/ClientCommunicationMessageResponse")]
        [MessageLoggerBehavior]
        Task<ClientMessageReplyResponseDTO> ClientMessageReply(ClientMessageAcceptReplyDTO request);

        /// <summary>
        /// Text-reply counterpart of the overload above: same target URI, but a different body DTO
        /// and operation name. Removing or duplicating either Name value would make the two
        /// operations collide inside the contract.
        /// </summary>
        [OperationContract(Name = "ClientMessageTextReply")]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Bare,
           UriTemplate = "/message/ClientCommunicationMessageResponse")]
        [MessageLoggerBehavior]
        Task<ClientMessageReplyResponseDTO> ClientMessageReply(ClientMessageTextReplyDTO request);

        /// <summary>
        /// GET where id becomes the path segment, so id "123" gives /market/123/information.
        /// ResponseFormat makes the reply be read as JSON.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{id}/information")]
        [MessageLoggerBehavior]
        Task<GetMarketInformationResponseDTO> GetMarketInformation(string id);

        /// <summary>
        /// cultureId is an int, so the query string converter writes it as decimal text: 3 gives
        /// ?cultureId=3. There is no body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/message/ClientCommunicationMessages?cultureId={cultureId}")]
        [MessageLoggerBehavior]
        Task<ClientMessagesResponseDTO> GetClientMessages(int cultureId);

        /// <summary>
        /// Both query values come from int parameters and no body is sent, so these two numbers
        /// fully describe the request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/message/banners?cultureId={cultureId}&clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<BannersResponseDTO> GetBanners(int cultureId, int clientAccountId);

        /// <summary>
        /// Two path segments, bound by name from source and storyId. Both must be supplied for the
        /// template to expand into a complete path.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/news/{source}/{storyId}")]
        [MessageLoggerBehavior]
        Task<GetNewsDetailResponseDTO> GetNewsDetail(string source, string storyId);

        /// <summary>
        /// Posts the same NewTradeOrderRequestDTO type that Trade sends, but to the simulate route
        /// and with its own response type. One built request object can therefore go to either
        /// operation unchanged.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/simulate/newtradeorder")]
        [MessageLoggerBehavior]
        Task<ApiSimulateTradeOrderResponseDTO> SimulateTrade(NewTradeOrderRequestDTO request);

        /// <summary>
        /// Uses POST so the listing criteria in ListNewsHeadlinesRequestDTO travel as a JSON body
        /// rather than in the query string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/news/headlines")]
        [MessageLoggerBehavior]
        Task<ListNewsHeadlinesResponseDTO> ListNewsHeadlines(ListNewsHeadlinesRequestDTO request);

        /// <summary>
        /// POST whose ListActiveOrdersRequestDTO forms the entire body. The template has no
        /// placeholders.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/activeorders")]
        [MessageLoggerBehavior]
        Task<ListActiveOrdersResponseDTO> ListActiveOrders(ListActiveOrdersRequestDTO request);

        /// <summary>
        /// Parameterless GET to a fixed URI, with the reply read as JSON.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/taglookup")]
        [MessageLoggerBehavior]
        Task<MarketInformationTagLookupResponseDTO> TagLookup();

        /// <summary>
        /// POST with the whole translation request as the JSON body. The route has no placeholders.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/message/translationWithInterestingItems")]
        [MessageLoggerBehavior]
        Task<ApiClientApplicationMessageTranslationResponseDTO> GetClientApplicationMessageTranslation(ApiClientApplicationMessageTranslationRequestDTO request);

        /// <summary>
        /// Parameterless GET. No argument selects which account is returned, so the request is
        /// identical on every call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/UserAccount/ClientAndTradingAccount")]
        [MessageLoggerBehavior]
        Task<AccountInformationResponseDTO> GetClientAndTradingAccount();

        /// <summary>
        /// itemCount is sent under the query key priceticks. Binding follows the placeholder name,
        /// so the C# parameter must keep the name itemCount to stay linked to that key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{marketId}/tickhistory?priceticks={itemCount}")]
        [MessageLoggerBehavior]
        Task<GetPriceTickResponseDTO> GetPriceTicks(string marketId, int itemCount);

        /// <summary>
        /// Template variables bind to parameters by name, not position, so the C# order (priceBars
        /// before span) need not match the query order. For example, ("123", "MINUTE", "50", "1",
        /// "BID") expands to
        /// /market/123/barhistory?interval=MINUTE&amp;span=1&amp;pricebars=50&amp;PriceType=BID.
        /// All five values are strings and go out exactly as given.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{marketId}/barhistory?interval={interval}&span={span}&pricebars={priceBars}&PriceType={priceType}")]
        [MessageLoggerBehavior]
        Task<MarketHistoryDTO> GetPriceBars(string marketId, string interval, string priceBars, string span, string priceType);

        /// <summary>
        /// {priceBars} feeds the maxResults key. {toTimestampUTC} binds to the parameter
        /// toTimestampUtc because UriTemplate variable names are matched without regard to case.
        /// The long is written as plain decimal digits.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{marketId}/barhistorybefore?interval={interval}&span={span}&maxResults={priceBars}&toTimestampUTC={toTimestampUTC}&PriceType={priceType}")]
        [MessageLoggerBehavior]
        Task<MarketHistoryDTO> GetBarHistoryBefore(string marketId, string interval, string priceBars, string span, string priceType, long toTimestampUtc);

        /// <summary>
        /// Extends the previous shape with fromTimestampUtc, so both range ends are longs written
        /// as decimal digits. priceBars again goes out under maxResults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/{marketId}/barhistorybetween?interval={interval}&span={span}&maxResults={priceBars}&fromTimestampUTC={fromTimestampUtc}&toTimestampUTC={toTimestampUTC}&PriceType={priceType}")]
        [MessageLoggerBehavior]
        Task<MarketHistoryDTO> GetBarHistoryBetween(string marketId, string interval, string priceBars, string span, string priceType, long fromTimestampUtc, long toTimestampUtc);

        /// <summary>
        /// Mixes a body with a query value. clientAccountId is consumed by the template, which
        /// leaves request as the single Bare JSON body. Dropping the placeholder would leave two
        /// body parameters, which Bare style does not allow.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
           Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Bare,
           UriTemplate = "/market/information?clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<ListMarketInformationResponseDTO> ListMarketInformation(ListMarketInformationRequestDTO request, int clientAccountId);

        /// <summary>
        /// Every one of the nine parameters is named in the template, so this GET carries no body.
        /// The bools are written by the query string converter. tradingAccountId is nullable while
        /// clientAccountId is not, so only the trading account may be left without a value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/searchwithtags?Query={query}&TagId={tagId}&CfdProductType={cfdProductType}&SpreadProductType={spreadProductType}&includeOptions={includeOptions}&UseMobileShortName={useMobileShortName}&MaxResults={maxResults}&TradingAccountId={tradingAccountId}&clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<MarketInformationSearchWithTagsResponseDTO> SearchWithTags(
            string query,
            int tagId,
            bool cfdProductType,
            bool spreadProductType,
            bool includeOptions,
            bool useMobileShortName,
            int maxResults,
            int? tradingAccountId,
            int clientAccountId);

        /// <summary>
        /// Takes twelve query values. Compared with SearchWithTags, it adds toggles for searching
        /// by market code and market name and a binary product flag. The key order in the URI
        /// differs from the parameter order, which is harmless because binding is by name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/market/searchwithouttags?Query={query}&TagId={tagId}&SearchByMarketCode={searchByMarketCode}&SearchByMarketName={searchByMarketName}&SpreadProductType={spreadProductType}&CfdProductType={cfdProductType}&BinaryProductType={binaryProductType}&includeOptions={includeOptions}&MaxResults={maxResults}&UseMobileShortName={useMobileShortName}&TradingAccountId={tradingAccountId}&clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<MarketInformationSearchWithoutTagsResponseDTO> FullSearchWithTags(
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
            int? tradingAccountId,
            int clientAccountId);

        /// <summary>
        /// Seven query values, with marketName and marketCode as strings and tradingAccountId
        /// nullable. No body is sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/cfd/markets?marketName={marketName}&marketCode={marketCode}&clientAccountId={clientAccountId}&maxResults={maxResults}&useMobileShortName={useMobileShortName}&includeOptions={includeOptions}&TradingAccountId={tradingAccountId}")]
        [MessageLoggerBehavior]
        Task<ListCfdMarketsResponseDTO> ListCfdMarkets(
            string marketName,
            string marketCode,
            int clientAccountId,
            int maxResults,
            bool useMobileShortName,
            bool includeOptions,
            int? tradingAccountId);

        /// <summary>
        /// Two query values: a string entity name and an int culture id. No body is sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/message/lookup?lookupEntityName={lookupEntityName}&cultureId={cultureId}")]
        [MessageLoggerBehavior]
        Task<ApiLookupResponseDTO> GetSystemLookup(string lookupEntityName, int cultureId);

        /// <summary>
        /// Posts NewStopLimitOrderRequestDTO and returns ApiTradeOrderResponseDTO. Trade,
        /// CancelOrder, UpdateTrade and UpdateOrder return that same type, so callers can handle
        /// all five results with one code path.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/newstoplimitorder")]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> Order(NewStopLimitOrderRequestDTO value);

        /// <summary>
        /// Places a trade from NewTradeOrderRequestDTO, the same request type that SimulateTrade
        /// accepts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/newtradeorder")]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> Trade(NewTradeOrderRequestDTO value);

        /// <summary>
        /// The cancel request goes entirely in the JSON body, and the result uses the shared trade
        /// order response type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/cancel")]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> CancelOrder(CancelOrderRequestDTO request);

        /// <summary>
        /// GET with a nullable trading account id and a result cap, both sent in the query string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/tradehistory?TradingAccountId={tradingAccountId}&MaxResults={maxResults}")]
        [MessageLoggerBehavior]
        Task<ListTradeHistoryResponseDTO> ListTradeHistory(int? tradingAccountId, int maxResults);

        /// <summary>
        /// Same query shape as ListTradeHistory, but against the stop/limit order history route.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/stoplimitorderhistory?TradingAccountId={tradingAccountId}&MaxResults={maxResults}")]
        [MessageLoggerBehavior]
        Task<ListStopLimitOrderHistoryResponseDTO> ListStopLimitOrderHistory(int? tradingAccountId, int maxResults);

        /// <summary>
        /// Update of an existing trade. The whole UpdateTradeOrderRequestDTO is the body, and the
        /// reply is the shared order response type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/updatetradeorder")]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> UpdateTrade(UpdateTradeOrderRequestDTO request);

        /// <summary>
        /// Stop/limit counterpart of UpdateTrade, with the same body and response handling.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/updatestoplimitorder")]
        [MessageLoggerBehavior]
        Task<ApiTradeOrderResponseDTO> UpdateOrder(UpdateStopLimitOrderRequestDTO request);

        /// <summary>
        /// Declared through WebInvoke with Method set to GET, which acts like WebGet. orderId is a
        /// string path segment, so no body is sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
           Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/order/{orderId}")]
        [MessageLoggerBehavior]
        Task<GetOrderResponseDTO> GetOrder(string orderId);

        // Watchlists

        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/watchlists")]
        [MessageLoggerBehavior]
        Task<ListWatchlistResponseDTO> GetWatchlists();

        /// <summary>
        /// POST of the whole ApiSaveWatchlistRequestDTO as the body, to a fixed route.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/watchlist/Save")]
        [MessageLoggerBehavior]
        Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request);

        /// <summary>
        /// Deletion is a POST with the request DTO as the body, not an HTTP DELETE.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/watchlist/delete")]
        [MessageLoggerBehavior]
        Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(ApiDeleteWatchlistRequestDTO request);

        /// <summary>
        /// GET with only a nullable trading account id in the query.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/tradingadvisor/allocationprofiles?TradingAccountId={tradingAccountId}")]
        [MessageLoggerBehavior]
        Task<AllocationProfilesResponseDTO> GetExistingProfiles(int? tradingAccountId);

        /// <summary>
        /// Same query shape as GetExistingProfiles, against the managed clients route.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/tradingadvisor/managedclients?TradingAccountId={tradingAccountId}")]
        [MessageLoggerBehavior]
        Task<GetManagedClientsResponseDTO> GetManagedClients(int? tradingAccountId);

        /// <summary>
        /// Saves an allocation profile by posting the whole SaveProfileRequestDTO as the body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
          Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "/tradingadvisor/allocationprofile/save")]
        [MessageLoggerBehavior]
        Task<SaveProfileResponseDTO> SaveProfile(SaveProfileRequestDTO request);

        /// <summary>
        /// Parameterless GET. No account is passed in the request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/margin/managedclientaccountsmargin")]
        [MessageLoggerBehavior]
        Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin();

        /// <summary>
        /// The return type is named by a partial namespace path, which C# resolves through the
        /// enclosing SolnoTix.Services namespaces rather than the using directives. clientAccountId
        /// goes out under the lower-case key clientaccountid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/margin/clientaccountmargin?clientaccountid={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<Queues.Mappers.DataObjects.ClientAccountMarginDTO> GetClientAccountMargin(int clientAccountId);

        /// <summary>
        /// Deletion is again a POST carrying the request DTO as the body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
          Method = "POST",
          RequestFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Bare,
          UriTemplate = "/tradingadvisor/allocationprofile/delete")]
        [MessageLoggerBehavior]
        Task<DeleteProfileResponseDTO> DeleteProfile(DeleteProfileRequestDTO request);

        /// <summary>
        /// A read done as a POST, so the lookup criteria travel in the JSON body. ResponseFormat is
        /// set to JSON explicitly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/clientpreference/get",
            ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetClientPreferenceResponseDTO> GetClientPreference(GetClientPreferenceRequestDTO request);

        /// <summary>
        /// List form of GetClientPreference, with the same POST-for-read shape and its own request
        /// and response types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/clientpreference/getlist",
            ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetClientPreferencesResponseDto> GetClientPreferences(GetClientPreferencesRequestDto request);

        /// <summary>
        /// POST of the preference to store, with the whole DTO as the body.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/clientpreference/save")]
        [MessageLoggerBehavior]
        Task<SaveClientPreferenceResponseDTO> SaveClientPreference(SaveClientPreferenceRequestDTO request);

        /// <summary>
        /// GET with the client account id in the query. No body is sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/pricealert?clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<PriceAlertResponseDTO> GetPriceAlerts(int clientAccountId);

        /// <summary>
        /// The reply is read as a bare JSON integer rather than a response DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/pricealert")]
        [MessageLoggerBehavior]
        Task<int> SavePriceAlert(SaveAlertRequestDTO alert);

        /// <summary>
        /// POST with no body: alertId fills the path and clientAccountId the query, so the template
        /// consumes both parameters. The reply is a bare JSON boolean.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/pricealert/delete/{alertId}?clientAccountId={clientAccountId}")]
        [MessageLoggerBehavior]
        Task<bool> DeletePriceAlert(string alertId, int clientAccountId);

        /// <summary>
        /// The only operation without MessageLoggerBehavior, so whatever that behavior adds does
        /// not apply to these posts. The reply is read as a bare JSON integer.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/statistics/performance")]
        Task<int> SaveUserActionMetrics(ApiStatisticsPerformanceRequestDTO request);
    }
}
