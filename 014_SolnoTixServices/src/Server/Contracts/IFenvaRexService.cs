namespace SolnoTix.Services.Server.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.Xml.Serialization;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.TerminalModule.Business.Services;
    using SolnoTix.Services.Server.Behaviors;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;

    /// <summary>
    /// Contract for the broker's web trading API. Each operation maps to one HTTP method and URI
    /// template, and the operations share a few rules. The interface extends IDisposable so that a
    /// generated channel proxy can be disposed in a using block like any other resource.
    /// </summary>
    [ServiceContract]
    public interface IFenvaRexService : IDisposable
    {
        #region TradingApi - Api -  AccountInformation

        /// <summary>
        /// Get details about a users client and trading accounts including their currency and trading status
        /// </summary>
        /// <returns>The users client account and trading accounts</returns>
        [MessageLoggerBehavior]
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [WebGet(
             BodyStyle = WebMessageBodyStyle.Bare,
             ResponseFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingAPI/UserAccount/ClientAndTradingAccount")]
        AccountInformationResponseDTO GetClientAndTradingAccount();

        #endregion

        #region TradingApi - Api - ChangePasswordLabApi

        /// <summary>
        /// Changes the password for a given user.
        /// </summary>
        /// <param name="request">The request details</param>
        /// <returns>The result of the call</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            Method = "POST", 
            BodyStyle = WebMessageBodyStyle.Bare, 
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/tradingapi/session/changePassword")]
        ChangePasswordResponseDTO ChangePassword(ChangePasswordDTO request);

        #endregion 

        #region TradingApi - Api - CitySessionLabApi

        /// <summary>
        /// Acknowledges a subset of the messages downloaded via the client communication messages service.
        /// Messages can be acknowledged singly or as a group.
        /// </summary>
        /// <param name="request">A list of message IDs to be acknowledged</param>
        /// <returns>The acknowledgement response</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract(Name = "ClientMessageAcceptReply")]
        [WebInvoke(
             Method = "POST",
             BodyStyle = WebMessageBodyStyle.Bare,
             RequestFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingApi/message/ClientCommunicationMessageResponse")]
        ClientMessageReplyResponseDTO ClientMessageReply(ClientMessageAcceptReplyDTO request);

        /// <summary>
        /// Acknowledges a subset of the messages downloaded via the client communication messages service
        /// and allows the client to reply by sending a text response with a given message id.
        /// </summary>
        /// <param name="request">A list of message IDs to be acknowledged with a text reply message</param>
        /// <returns>The acknowledgement response</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract(Name = "ClientMessageTextReply")]
        [WebInvoke(
             Method = "POST",
             BodyStyle = WebMessageBodyStyle.Bare,
             RequestFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingApi/message/ClientCommunicationMessageResponse")]
        ClientMessageReplyResponseDTO ClientMessageReply(ClientMessageTextReplyDTO request);

        /// <summary>
        /// Downloads a list of messages currently available to the user.
        /// </summary>
        /// <param name="cultureId">The culture ID used for translating the message text</param>
        /// <returns>Messages available to the user</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare, 
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate = "/TradingApi/message/ClientCommunicationMessages?cultureId={cultureId}")]
        ClientMessagesResponseDTO GetClientMessages(int cultureId);

        #endregion 

        #region TradingApi - Api - NewsLabApi
        
        /// <summary>
        /// Use when you want to retrieve the body of a news story by its identifier.
        /// </summary>
        /// <param name="source">The stream source</param>
        /// <param name="storyId">The story identifier</param>
        [OperationContract]
        [MessageLoggerBehavior]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare, 
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate = "/TradingApi/news/{source}/{storyId}")]
        GetNewsDetailResponseDTO GetNewsDetail(string source, string storyId);

        #endregion

        #region TradingApi - Api - OrderApi

        /// <summary>
        /// Simulates a trade with the supplied details.
        /// </summary>
        /// <param name="request">The trade to simulate</param>
        /// <returns>The result of the simulated trade</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
        BodyStyle = WebMessageBodyStyle.Bare,
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        UriTemplate = "/TradingApi/order/simulate/newtradeorder")]
        ApiSimulateTradeOrderResponseDTO SimulateTrade(NewTradeOrderRequestDTO request);

        #endregion 

        #region TradingApi - Api - RealTimeNewsLabApi

        /// <summary>
        /// Use when you want to retrieve summarised information on the latest news.
        /// </summary>
        /// <param name="request">Criteria used for searching for headlines</param>
        /// <returns>News headline information</returns>
        [MessageLoggerBehavior]
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [WebInvoke(
        BodyStyle = WebMessageBodyStyle.Bare,
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        UriTemplate = "/TradingApi/news/headlines")]
        ListNewsHeadlinesResponseDTO ListNewsHeadlines(ListNewsHeadlinesRequestDTO request);

        #endregion

        #region TradingApi - Api - RealTimeOrderApi

        /// <summary>
        /// Lists existing active orders for all trading accounts under a given client account.  The trading account Id
        /// is optional and if supplied only active orders matching that trading account can be filtered for.
        /// </summary>
        /// <param name="request">Request filters</param>
        /// <returns>A list (possibly empty) of active orders.</returns>
        [MessageLoggerBehavior]
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
             BodyStyle = WebMessageBodyStyle.Bare,
             Method = "POST",
             RequestFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingApi/order/activeorders")]        
        ListActiveOrdersResponseDTO ListActiveOrders(SolnoTix.Services.DataObjects.ListActiveOrdersRequestDTO request);

        #endregion 

        #region TradingApi - Api - RealTimeMarketInformationLabApi

        /// <summary>
        /// Returns a list of all the available tags and their identifiers.
        /// </summary>
        /// <returns>A taglookup response that can be used to search with tags</returns>
        [MessageLoggerBehavior]
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare, 
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingAPI/market/taglookup")]
        MarketInformationTagLookupResponseDTO TagLookup();

        #endregion 

        #region TradingApi - AdminApi - ClientMessageLabApi

        /// <summary>
        /// Gets the translation of client application messages
        /// </summary>
        /// <param name="request">Client message configuration detail</param>
        /// <returns>Client application message translation response</returns>
        [MessageLoggerBehavior]
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebInvoke(
             BodyStyle = WebMessageBodyStyle.Bare,
             Method = "POST",
             RequestFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingAPI/message/translationWithInterestingItems")]
        ApiClientApplicationMessageTranslationResponseDTO GetClientApplicationMessageTranslation(ApiClientApplicationMessageTranslationRequestDTO request);

        #endregion 

        #region TradingApi - DefaultApi - PriceHistoryLabApi

        /// <summary>
        /// Fetches the tick history of a market
        /// </summary>
        /// <param name="marketId">Unique identifier of the market being queried</param>
        /// <param name="itemCount">The number of price ticks to return</param>
        /// <returns>A list of tick historic prices</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate = "/TradingApi/market/{marketId}/tickhistory?priceticks={itemCount}")]
        GetPriceTickResponseDTO GetPriceTicks(string marketId, string itemCount);

        /// <summary>
        /// Fetches a set of price bars
        /// </summary>
        /// <param name="marketId">Unique identifier of the market being queried</param>
        /// <param name="interval">Type of the time intervals</param>
        /// <param name="priceBars">The number of Price Bars to return</param>
        /// <param name="span">Size of the time interval</param>
        /// <param name="priceType">The type of prices</param>
        /// <returns>List of the price bars</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
              BodyStyle = WebMessageBodyStyle.Bare,
              ResponseFormat = WebMessageFormat.Json,
              UriTemplate = "/TradingApi/market/{marketId}/barhistory?interval={interval}&span={span}&pricebars={priceBars}&PriceType={priceType}")]
        MarketHistoryDTO GetPriceBars(
            string marketId, 
            string interval, 
            string priceBars, 
            string span,
            string priceType);
                        
        #endregion

        #region TradingApi - DefaultApi - RealTimeCfdMarketsLabApi

        /// <summary>
        /// Lists cfd markets with filter
        /// </summary>
        /// <param name="searchByMarketName">Filter the results by market name</param>
        /// <param name="searchByMarketCode">Filter the results by market code</param>
        /// <param name="clientAccountId">The ClientAccountId for the account whose permissions should be interrogated</param>
        /// <param name="maxResults">The maximum number of results to return</param>
        /// <returns>List of active markets with additional detail related to cfd trading</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/cfd/markets?MarketName={searchByMarketName}&MarketCode={searchByMarketCode}&ClientAccountId={clientAccountId}&MaxResults={maxResults}")]
        ListCfdMarketsResponseDTO ListCfdMarkets(
            string searchByMarketName,
            string searchByMarketCode,
            int clientAccountId,
            int maxResults);

        #endregion 

        #region TradingApi - Streaming/DefaultApi - RealTimeMarketInformationLabApi

        /// <summary>
        /// Returns market information for the requested markets.
        /// </summary>
        /// <param name="request">The markets to retrieve information for</param>
        /// <returns>The market information</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/market/information")]
        ListMarketInformationResponseDTO ListMarketInformation(ListMarketInformationRequestDTO request);

        /// <summary>
        /// Searches market information by market code and/or market name.
        /// </summary>
        /// <param name="searchByMarketCode">Whether to search by market code</param>
        /// <param name="searchByMarketName">Whether to search by market name</param>
        /// <param name="spreadProductType">Whether to search for results of type SPREAD_BETTING</param>
        /// <param name="cfdProductType">Whether to search for results of type CFD</param>
        /// <param name="binaryProductType">Whether to search for results of type BINARY</param>
        /// <param name="query">The text to search for</param>
        /// <param name="maxResults">The maximum number of results to retrieve</param>
        /// <param name="tradingAccountId">
        /// The TradingAccountId for the account whose permissions the market search results should be filtered by</param>
        /// <returns>The matching market information</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/market/informationsearch?SearchByMarketCode={searchByMarketCode}&SearchByMarketName={searchByMarketName}&SpreadProductType={spreadProductType}&CfdProductType={cfdProductType}&BinaryProductType={binaryProductType}&Query={query}&MaxResults={maxResults}&TradingAccountId={tradingAccountId}")]
        ListMarketInformationResponseDTO ListMarketInformationSearch(
            bool searchByMarketCode,
            bool searchByMarketName,
            bool spreadProductType,
            bool cfdProductType,
            bool binaryProductType,
            string query,
            int maxResults,
            int? tradingAccountId);

        #endregion 

        #region TradingApi Api MarketInformationSearchWithTagsLabApi

        /// <summary>
        /// Searches the given query and tagId according to market information.
        /// When you supply a tagId and a query you will receive search results matching both criteria.
        /// </summary>
        /// <param name="query">The text to search for</param>
        /// <param name="tagId">The Id of a tag</param>
        /// <param name="searchByMarketCode">Whether to search by market code</param>
        /// <param name="searchByMarketName">Whether to search by market name</param>
        /// <param name="spreadProductType">Whether to search for results of type SPREAD_BETTING</param>
        /// <param name="cfdProductType">Whether to search for results of type CFD</param>
        /// <param name="binaryProductType">Whether to search for results of type BINARY</param>
        /// <param name="includeOptions">Whether the market options should be included or not</param>
        /// <param name="maxResults">The maximum number of results to retrieve</param>
        /// <param name="useMobileShortName">true if the market name should be a shorter one</param>
        /// <param name="tradingAccountId">
        /// The TradingAccountId for the account whose permissions the market search results should be filtered by</param>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/market/fullsearchwithtags?Query={query}&TagId={tagId}&SearchByMarketCode={searchByMarketCode}&SearchByMarketName={searchByMarketName}&SpreadProductType={spreadProductType}&CfdProductType={cfdProductType}&BinaryProductType={binaryProductType}&includeOptions={includeOptions}&MaxResults={maxResults}&UseMobileShortName={useMobileShortName}&TradingAccountId={tradingAccountId}")]
        FullMarketInformationSearchWithTagsResponseDTO FullSearchWithTags(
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
            int? tradingAccountId);

        /// <summary>
        /// Searches the given query and tagId according to market information.
        /// When you supply a tagId and a query you will receive search results matching both criteria.
        /// </summary>
        /// <param name="query">The text to search for</param>
        /// <param name="tagId">The Id of a tag</param>
        /// <param name="cfdProductType">Whether to search for results of type CFD</param>
        /// <param name="spreadProductType">Whether to search for results of type SPREAD_BETTING</param>
        /// <param name="includeOptions">Whether the market options should be included or not</param>
        /// <param name="useMobileShortName">true if the market name should be a shorter one</param>
        /// <param name="maxResults">The maximum number of results to retrieve</param>
        /// <param name="tradingAccountId">The TradingAccountId for the account whose permissions the market search results should be filtered by</param>
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/market/searchwithtags?Query={query}&TagId={tagId}&CfdProductType={cfdProductType}&SpreadProductType={spreadProductType}&includeOptions={includeOptions}&UseMobileShortName={useMobileShortName}&MaxResults={maxResults}&TradingAccountId={tradingAccountId}")]
        [FaultContract(typeof(ErrorDTO))]
        MarketInformationSearchWithTagsResponseDTO SearchWithTags(
            string query, 
            int tagId,
            bool cfdProductType,
            bool spreadProductType,
            bool includeOptions,
            bool useMobileShortName,
            int maxResults,
            int? tradingAccountId);

        #endregion TradingApi Api MarketInformationSearchWithTagsLabApi

        #region TradingApi - Api - SystemLookupLabApi

        /// <summary>
        /// Gets the translated lookup values of an entity
        /// </summary>
        /// <param name="lookupEntityName">The name of the entity whose lookup values are to be retrieved</param>
        /// <param name="cultureId">The culture to be used for the translation of the lookup values</param>
        /// <returns>The translated lookup values</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/message/lookup?lookupEntityName={lookupEntityName}&cultureId={cultureId}")]
        ApiLookupResponseDTO GetSystemLookup(string lookupEntityName, string cultureId);
        #endregion 

        #region TradingApi - Streaming/DefaultApi - RealTimeOpenPositionsLabApi

        /// <summary>
        /// List all open positions under a client account.
        /// </summary>
        /// <param name="cradingAccountId">The ClientAccountId field returned from /UserAccount/ClientAndTradingAccount</param>
        /// <returns>A fully populated list of open positions.</returns>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [WebGet(
            UriTemplate = "/TradingApi/order/openpositions?ClientAccountId={cradingAccountId}",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare)]
        ListOpenPositionsResponseDTO ListOpenPositions(int cradingAccountId);
        #endregion 

        #region TradingApi - Api - StopLimitOrderLabApi

        /// <summary>
        /// Places a new Stop Limit Order with the supplied details.
        /// </summary>
        /// <param name="order">Details of the Stop Limit Order.</param>
        /// <returns>Result of the Order request.</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/newstoplimitorder")]
        ApiTradeOrderResponseDTO Order(
            NewStopLimitOrderRequestDTO order);

        #endregion 

        #region TradingApi - Api - TradeLabApi

        /// <summary>
        /// Places a trade with the supplied details.
        /// </summary>
        /// <param name="trade">Details of the trade.</param>
        /// <returns>Result of the trade.</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
        BodyStyle = WebMessageBodyStyle.Bare,
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        UriTemplate = "/TradingApi/order/newtradeorder")]
        ApiTradeOrderResponseDTO Trade(NewTradeOrderRequestDTO trade);
        #endregion 

        #region TradingApi - DefaultApi - CancelOrderLabApi

        /// <summary>
        /// Cancels an order that was previously placed.
        /// </summary>
        /// <param name="request">Details of the order to cancel.</param>
        /// <returns>The result of the operation.</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/cancel")]
        ApiTradeOrderResponseDTO CancelOrder(CancelOrderRequestDTO request);

        #endregion 

        #region TradingApi - Api - TradeHistoryLabApi

        /// <summary>
        /// Lists trade history
        /// </summary>
        /// <param name="tradingAccountId">The TradingAccountId to retrieve the trade history for</param>
        /// <param name="maxResults">The maximum number of results to bring back</param>
        /// <returns>A list of previous trades</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
             BodyStyle = WebMessageBodyStyle.Bare,
             ResponseFormat = WebMessageFormat.Json, 
             UriTemplate = "/TradingApi/order/tradehistory?TradingAccountId={tradingAccountId}&MaxResults={maxResults}")]
        ListTradeHistoryResponseDTO ListTradeHistory(int? tradingAccountId, int maxResults);

        #endregion 

        #region TradingApi - Api - StopLimitOrderHistoryLabApi

        /// <summary>
        /// Returns the stop limit order history for a particular trading account
        /// </summary>
        /// <param name="tradingAccountId">
        /// The TradingAccountId to retrieve historic stop limit orders for.
        /// </param>
        /// <param name="maxResults">The maximum number of results to bring back</param>
        /// <returns>A valid stop limit order history response.</returns>
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate = "/TradingApi/order/stoplimitorderhistory?TradingAccountId={tradingAccountId}&MaxResults={maxResults}")]
        [FaultContract(typeof(ErrorDTO))]
        ListStopLimitOrderHistoryResponseDTO ListStopLimitOrderHistory(int? tradingAccountId, int maxResults);

        #endregion 

        #region TradingApi - DefaultApi - GetOpenPositionLabApi

        /// <summary>
        /// Retrieve a single open position.
        /// </summary>
        /// <param name="orderId">The order identifier</param>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/{orderId}/openposition")]
        GetOpenPositionResponseDTO GetOpenPosition(string orderId);

        #endregion 

        #region TradingApi - DefaultApi - GetOrderLabApi

        /// <summary>
        /// Retrieve a placed order
        /// </summary>
        /// <param name="orderId">The order identifier</param>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/{orderId}")]
        GetOrderResponseDTO GetOrder(string orderId);
        #endregion 

        #region TradingApi - DefaultApi - UpdateRoundTripTradeLabApi

        /// <summary>
        /// Updates the parameters of an open trade.
        /// </summary>
        /// <param name="request">Contains the details of the trade to update.</param>
        /// <returns>The result of the operation</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/updatetradeorder")]
        ApiTradeOrderResponseDTO UpdateTrade(UpdateTradeOrderRequestDTO request);

        #endregion 

        #region TradingApi - DefaultApi - UpdateStopLimitOrderLabApi

        /// <summary>
        /// Updates an existing open Stop Limit order.
        /// </summary>
        /// <param name="request">Details of the Stop Limit Order to update</param>
        /// <returns>Result of the Order Update request</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/order/updatestoplimitorder")]
        ApiTradeOrderResponseDTO UpdateOrder(UpdateStopLimitOrderRequestDTO request);
        #endregion 

        #region TradingApi - DefaultApi - WatchlistLabApi

        /// <summary>
        /// Returns a list of watchlists.
        /// </summary>
        [OperationContract]
        [MessageLoggerBehavior]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate = "/TradingApi/watchlists")]
        SolnoTix.Services.DataObjects.Responses.ListWatchlistResponseDTO GetWatchlists();

        /// <summary>
        /// Saves a watchlist.
        /// </summary>
        /// <param name="request">The watchlist to save.</param>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/watchlist/Save")]
        ApiSaveWatchlistResponseDTO SaveWatchlist(ApiSaveWatchlistRequestDTO request);

        /// <summary>
        /// Deletes an existing watchlist.
        /// </summary>
        /// <param name="request">The watchlist to delete.</param>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/watchlist/delete")]
        ApiDeleteWatchlistResponseDTO DeleteWatchlist(ApiDeleteWatchlistRequestDTO request);

        #endregion 

        #region TradingApi - Streaming - AllocationProfilesLabApi

        /// <summary>
        /// Retrieves existing allocation profiles
        ///</summary>
        /// <param name="tradingAccountId">If specified only profiles that link to this trading account are retrieved</param>
        /// <returns>The trading advisor profiles</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebGet(
             BodyStyle = WebMessageBodyStyle.Bare,
             ResponseFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingApi/tradingadvisor/allocationprofiles?TradingAccountId={tradingAccountId}")]
        AllocationProfilesResponseDTO GetExistingProfiles(int? tradingAccountId);

        /// <summary>
        /// Retrieves managed clients for a specified trading account.
        /// </summary>
        /// <param name="tradingAccountId">Trading account</param>
        /// <returns>The managed clients</returns>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/tradingadvisor/managedclients?TradingAccountId={tradingAccountId}")]
        [MessageLoggerBehavior]
        GetManagedClientsResponseDTO GetManagedClients(int? tradingAccountId);

        /// <summary>
        /// Save an allocation profile.
        /// </summary>
        /// <param name="request">The profile details</param>
        /// <returns>The save profile response</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
             BodyStyle = WebMessageBodyStyle.Bare,
             Method = "POST",
             RequestFormat = WebMessageFormat.Json,
             UriTemplate = "/TradingApi/tradingadvisor/allocationprofile/save")]
        SaveProfileResponseDTO SaveProfile(SaveProfileRequestDTO request);

        #endregion 

        #region TradingApi - DefaultApi - ClientAccountMarginLabApi

        /// <summary>
        /// Returns margin information on managed client accounts for the managing client account
        /// </summary>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare, 
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/margin/managedclientaccountsmargin")]
        GetManagedClientAccountsMarginResponseDTO GetManagedClientAccountsMargin();

        #endregion 

        #region TradingApi - DefaultApi - RealTimeAccountMarginLabApi

        /// <summary>
        /// Obtains account margin values for a given client account.
        /// </summary>
        /// <param name="clientAccountId">The client account id to call for margin on</param>
        /// <returns>Client account margin details</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/margin/clientaccountmargin?clientaccountid={clientAccountId}")]
        SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO GetClientAccountMargin(
            int clientAccountId);

        #endregion 

        #region TradingApi - Api - AllocationProfilesLabApi

        /// <summary>
        /// Deletes an allocation profile
        /// </summary>
        /// <param name="request">The profile code to delete for</param>
        /// <returns>Result of the operation</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
                Method = "POST",
                BodyStyle = WebMessageBodyStyle.Bare,
                RequestFormat = WebMessageFormat.Json,
                UriTemplate = "/TradingApi/tradingadvisor/allocationprofile/delete")]
        DeleteProfileResponseDTO DeleteProfile(DeleteProfileRequestDTO request);

        #endregion 

        #region TradingApi - DefaultApi - ClientPreferenceLabApi

        /// <summary>
        /// Get a client preference
        /// </summary>
        /// <param name="request">The client preference request</param>
        /// <returns>The values of this preference</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/clientpreference/get")]
        GetClientPreferenceResponseDTO GetClientPreference(GetClientPreferenceRequestDTO request);

        /// <summary>
        /// Get a list of client preferences
        /// </summary>
        /// <param name="request">ClientPreferenceId values</param>
        /// <returns>The values of these preferences</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/clientpreference/getlist")]
        GetClientPreferencesResponseDto GetClientPreferences(GetClientPreferencesRequestDto request);

        /// <summary>
        /// Save a client preference
        /// </summary>
        /// <param name="request">The client preference request to save</param>
        /// <returns>The result of the call</returns>
        [FaultContract(typeof(ErrorDTO))]
        [MessageLoggerBehavior]
        [OperationContract]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/clientpreference/save")]
        SaveClientPreferenceResponseDTO SaveClientPreference(SaveClientPreferenceRequestDTO request);

        #endregion 

        #region TradingApi - DefaultApi - GetPriceAlertLabApi

        /// <summary>
        /// Get the price alerts
        /// </summary>
        /// <returns>The price alerts</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebGet(
            BodyStyle = WebMessageBodyStyle.Bare,
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingAPI/pricealert")]
        SolnoTix.Services.DataObjects.Alerts.PriceAlertResponseDTO GetPriceAlerts();
        #endregion 

        #region TradingApi - DefaultApi - SavePriceAlertLabApi

        /// <summary>
        /// Save a price alert
        /// </summary>
        /// <param name="alert">Details of the price alert to be saved</param>
        /// <returns>Id of the saved alert</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
            Method = "POST",
            BodyStyle = WebMessageBodyStyle.Bare,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/pricealert")]
        int SavePriceAlert(SolnoTix.Services.DataObjects.Alerts.SaveAlertRequestDTO alert);

        #endregion 

        #region TradingApi - DefaultApi - DeletePriceAlertLabApi

        /// <summary>
        /// Delete a price alert
        /// </summary>
        /// <param name="alertId">Id of the alert to delete</param>
        /// <returns>Whether the alert was deleted</returns>
        [FaultContract(typeof(ErrorDTO))]
        [OperationContract]
        [MessageLoggerBehavior]
        [WebInvoke(
            BodyStyle = WebMessageBodyStyle.Bare,
            Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "/TradingApi/pricealert/delete/{alertId}")]
        bool DeletePriceAlert(string alertId);

        #endregion
    }
}
