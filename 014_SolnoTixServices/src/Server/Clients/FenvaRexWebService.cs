using System;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using ClientAccountMarginDTO = SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO;

namespace SolnoTix.Services.Server.Clients
{
  /// <summary>
  /// Thin client over the trading server: each member maps to one relative action path and sends it
  /// through the base class, either blocking and returning the response or returning at once and
  /// reporting through onSuccess/onError.
  /// </summary>
  public class FenvaRexWebService : ServiceClientBase, IFenvaRexService, IDisposable
  {

    private readonly ISessionManager _sessionManager;

    /// <summary>
    /// Runs once per AppDomain before first use, and changes process-wide ServicePointManager
    /// settings, so every HttpWebRequest in the application is affected, not only this client's.
    /// </summary>
    static FenvaRexWebService()
    {
      // Without this, POST requests first send an "Expect: 100-continue" header and wait for the
      // server's reply before sending the body, adding a round trip to every order request.
      System.Net.ServicePointManager.Expect100Continue = false;
      // The default limit for a client application is two concurrent connections per host; raising
      // it lets many parallel requests and polls to the same server run without queueing behind
      // each other.
      System.Net.ServicePointManager.DefaultConnectionLimit = 220;
    }

    public FenvaRexWebService(IRequestLogger requestLogger, IServerRegistry serverRegistry, ISessionManager sessionManager)
      : base(requestLogger, serverRegistry)
    {
      _sessionManager = sessionManager;
    }

    #region IFenvaRexService Members

    /// <summary>
    /// Changes the password for the currently logged user.
    /// </summary>
    /// <param name="request">The change password request.</param>
    public ChangePasswordResponseDTO ChangePassword(ChangePasswordDTO request)
    {

      return SendPostRequest<ChangePasswordResponseDTO>("session/changePassword", request);
    }

    #region Client Messages

    /// <summary>
    /// Client reply to client message
    /// </summary>
    /// <param name="request">ClientMessageAcceptReplyDTO</param>
    /// <returns></returns>
    public ClientMessageReplyResponseDTO ClientMessageReply(ClientMessageAcceptReplyDTO request)
    {
      // Both ClientMessageReply overloads post to the same action; only the request body type
      // differs.
      return SendPostRequest<ClientMessageReplyResponseDTO>("message/ClientCommunicationMessageRespons", request); ;
    }

    /// <summary>
    /// Client reply to client message
    /// </summary>
    /// <param name="request">ClientMessageTextReplyDTO</param>
    /// <returns></returns>
    public ClientMessageReplyResponseDTO ClientMessageReply(ClientMessageTextReplyDTO request)
    {
      return SendPostRequest<ClientMessageReplyResponseDTO>("message/ClientCommunicationMessageRespons", request); ;
    }

    public ClientMessagesResponseDTO GetClientMessages(int cultureId)
    {
      // The caller's query carries only the culture; BuildQuery prepends the user name and session
      // to every query string.
      string query = string.Format("cultureId={0}", cultureId);
      return SendGetRequest<ClientMessagesResponseDTO>("message/ClientCommunicationMessages", query);
    }


    public void GetClientMessages(int cultureId, Action<ClientMessagesResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      string query = string.Format("cultureId={0}", cultureId);
      SendGetRequest<ClientMessagesResponseDTO>("message/ClientCommunicationMessages", onSuccess, onError, query);
    }
    #endregion

    #region News

    /// <summary>
    /// Get news detail.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="storyId"></param>
    public GetNewsDetailResponseDTO GetNewsDetail(string source, string storyId)
    {
      // Source and story id become path segments, so a value containing '/' or '?' changes the
      // path rather than the query.
      string query = string.Format("news/{0}/{1}", source, storyId);
      return SendGetRequest<GetNewsDetailResponseDTO>(query);
    }

    public ApiSimulateTradeOrderResponseDTO SimulateTrade(NewTradeOrderRequestDTO request)
    {
      return SendPostRequest<ApiSimulateTradeOrderResponseDTO>("order/simulate/newtradeorder", request);
    }

    /// <summary>
    /// News headlines request(RestAPI)
    /// </summary>
    /// <param name="request">ListNewsHeadlinesRequestDTO</param>
    /// <returns>ListNewsHeadlinesResponseDTO</returns>
    public ListNewsHeadlinesResponseDTO ListNewsHeadlines(ListNewsHeadlinesRequestDTO request)
    {
      return SendPostRequest<ListNewsHeadlinesResponseDTO>("news/headlines", request);
    }

    #endregion


    #region ListActiveOrders
    public void ListActiveOrders(ListActiveOrdersRequestDTO request, Action<ListActiveOrdersResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      SendPostRequest("order/activeorders", request, onSuccess, onError);
    }

    public ListActiveOrdersResponseDTO ListActiveOrders(ListActiveOrdersRequestDTO request)
    {
      return SendPostRequest<ListActiveOrdersResponseDTO>("order/activeorders", request);
    }
    #endregion


    #region TagLookup      
    /// <summary>
    /// Gets the tag names for use in market information.
    /// </summary>
    public MarketInformationTagLookupResponseDTO TagLookup()
    {

      string action = "market/taglookup";
      return SendGetRequest<MarketInformationTagLookupResponseDTO>(action);
    }

    /// <summary>
    /// Gets the tag names for use in market information.
    /// </summary>
    public void TagLookup(Action<MarketInformationTagLookupResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      string action = "market/taglookup";

      SendGetRequest(action, onSuccess, onError);
    }
    #endregion

    #region GetClientApplicationMessageTranslation
    public ApiClientApplicationMessageTranslationResponseDTO GetClientApplicationMessageTranslation(ApiClientApplicationMessageTranslationRequestDTO request)
    {
      string action = "message/translationWithInterestingItems";
      return SendPostRequest<ApiClientApplicationMessageTranslationResponseDTO>(action, request);
    }

    public void GetClientApplicationMessageTranslation(ApiClientApplicationMessageTranslationRequestDTO request, Action<ApiClientApplicationMessageTranslationResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      string action = "message/translationWithInterestingItems";
      SendPostRequest(action, request, onSuccess, onError);
    }
    #endregion

    #region GetClientAndTradingAccount
    /// <summary>
    /// Get client and trading account
    /// </summary>
    public void GetClientAndTradingAccount(Action<AccountInformationResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      SendGetRequest("UserAccount/ClientAndTradingAccount", onSuccess, onError);
    }

    /// <summary>
    /// Gets the client and trading account.
    /// </summary>
    public AccountInformationResponseDTO GetClientAndTradingAccount()
    {
      return SendGetRequest<AccountInformationResponseDTO>("UserAccount/ClientAndTradingAccount");
    }
    #endregion

    public GetPriceTickResponseDTO GetPriceTicks(string marketId, string itemCount)
    {
      // The item count is passed as text unchanged, e.g. marketId "400" and itemCount "50" give
      // "market/400/tickhistory" with "priceticks=50".
      string action = string.Format("market/{0}/tickhistory", marketId);
      return SendGetRequest<GetPriceTickResponseDTO>(action, "priceticks=" + itemCount);
    }

    public MarketHistoryDTO GetPriceBars(string marketId, string interval, string priceBars, string span, string priceType)
    {
      // Values are inserted without URL encoding, so they must already be safe to place in a query
      // string.
      string query = string.Format("interval={0}&span={1}&pricebars={2}&PriceType={3}", interval, span, priceBars, priceType);
      return SendGetRequest<MarketHistoryDTO>(string.Format("/market/{0}/barhistory", marketId), query);
    }

    public void GetPriceBars(string marketId, string interval, string priceBars, string span, string priceType, Action<MarketHistoryDTO> onRes, Action<ErrorDTO> onError)
    {
      string query = string.Format("interval={0}&span={1}&pricebars={2}&PriceType={3}", interval, span, priceBars, priceType);
      SendGetRequest(string.Format("/market/{0}/barhistory", marketId), onRes, onError, query);
    }

    public ListCfdMarketsResponseDTO ListCfdMarkets(string searchByMarketName, string searchByMarketCode, int clientAccountId, int maxResults)
    {
      // Search text is URL encoded, so a market name containing '&' or '=' stays a single
      // parameter value.
      string query = string.Format("MarketName={0}&MarketCode={1}&ClientAccountId={2}&MaxResults={3}", Uri.EscapeDataString(searchByMarketName ?? string.Empty), Uri.EscapeDataString(searchByMarketCode ?? string.Empty), clientAccountId, maxResults);

      return SendGetRequest<ListCfdMarketsResponseDTO>("cfd/markets", query);
    }

    public void ListMarketInformation(ListMarketInformationRequestDTO request, Action<ListMarketInformationResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      string action = "market/information";
      SendPostRequest(action, request, onSuccess, onError);
    }

    /// <summary>
    /// Lists the market information.
    /// </summary>
    /// <param name="request">The request.</param>
    public ListMarketInformationResponseDTO ListMarketInformation(ListMarketInformationRequestDTO request)
    {
      return SendPostRequest<ListMarketInformationResponseDTO>("market/information", request);
    }


    /// <summary>
    /// Searches market information by market code and/or market name.
    /// </summary>
    public ListMarketInformationResponseDTO ListMarketInformationSearch(bool searchByMarketCode, bool searchByMarketName, bool spreadProductType, bool cfdProductType, bool binaryProductType, string query, int maxResults, int? tradingAccountId)
    {
      string urlQuery = string.Format("SearchByMarketCode={0}&SearchByMarketName={1}&SpreadProductType={2}&CfdProductType={3}&BinaryProductType={4}&Query={5}&MaxResults={6}", searchByMarketCode, searchByMarketName, spreadProductType, cfdProductType, binaryProductType, Uri.EscapeDataString(query ?? string.Empty), maxResults);

      if (tradingAccountId.HasValue)
      {
        urlQuery = string.Format("{0}&TradingAccountId={1}", urlQuery, tradingAccountId.Value);
      }
      return SendGetRequest<ListMarketInformationResponseDTO>("market/informationsearch", urlQuery);
    }

    /// <summary>
    /// Searches with tags.
    /// </summary>
    /// <param name="query">The query.</param>
    /// <param name="tagId">The tag id.</param>
    /// <param name="cfdProductType">if set to <c>true</c> [CFD product type].</param>
    /// <param name="spreadProductType">if set to <c>true</c> [spread product type].</param>
    /// <param name="includeOptions">if set to <c>true</c> [include options].</param>
    /// <param name="useMobileShortName">if set to <c>true</c> [use mobile short name].</param>
    /// <param name="maxResults">The max results.</param>
    /// <param name="tradingAccountId">The trading account id.</param>
    public MarketInformationSearchWithTagsResponseDTO SearchWithTags(string query, int tagId, bool cfdProductType, bool spreadProductType, bool includeOptions, bool useMobileShortName, int maxResults, int? tradingAccountId)
    {
      // Booleans are formatted with bool.ToString, giving "True"/"False"; query text is URL
      // encoded.
      string urlQuery = string.Format("Query={0}&TagId={1}&CfdProductType={2}&SpreadProductType={3}&includeOptions={4}&UseMobileShortName={5}&MaxResults={6}", Uri.EscapeDataString(query ?? string.Empty), tagId, cfdProductType, spreadProductType, includeOptions, useMobileShortName, maxResults);

      // TradingAccountId is sent only when supplied, e.g. 12 appends "&TradingAccountId=12";
      // otherwise the parameter is left out.
      if (tradingAccountId.HasValue)
      {
        urlQuery = string.Format("{0}&TradingAccountId={1}", urlQuery, tradingAccountId.Value);
      }
      return SendGetRequest<MarketInformationSearchWithTagsResponseDTO>("/market/searchwithtags", urlQuery);
    }

    public void SearchWithTags(string query, int tagId, bool cfdProductType, bool spreadProductType, bool includeOptions, bool useMobileShortName, int maxResults, int? tradingAccountId, Action<MarketInformationSearchWithTagsResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      string urlQuery = string.Format("Query={0}&TagId={1}&CfdProductType={2}&SpreadProductType={3}&includeOptions={4}&UseMobileShortName={5}&MaxResults={6}", query, tagId, cfdProductType, spreadProductType, includeOptions, useMobileShortName, maxResults);

      if (tradingAccountId.HasValue)
      {
        urlQuery = string.Format("{0}&TradingAccountId={1}", urlQuery, tradingAccountId.Value);
      }

      SendGetRequest("/market/searchwithtags", onRes, onError, urlQuery);
    }

    public FullMarketInformationSearchWithTagsResponseDTO FullSearchWithTags(string query, int tagId, bool searchByMarketCode, bool searchByMarketName, bool spreadProductType, bool cfdProductType, bool binaryProductType, bool includeOptions, int maxResults, bool useMobileShortName, int? tradingAccountId)
    {
      // Same pattern as SearchWithTags, but with market code, market name and binary product
      // filters, and a different parameter order.
      string urlQuery = string.Format("Query={0}&TagId={1}&SearchByMarketCode={2}&SearchByMarketName={3}&SpreadProductType={4}&CfdProductType={5}&BinaryProductType={6}&includeOptions={7}&MaxResults={8}&UseMobileShortName={9}", query, tagId, searchByMarketCode, searchByMarketName, spreadProductType, cfdProductType, binaryProductType, includeOptions, maxResults, useMobileShortName);

      if (tradingAccountId.HasValue)
      {
        urlQuery = string.Format("{0}&TradingAccountId={1}", urlQuery, tradingAccountId.Value);
      }
      return SendGetRequest<FullMarketInformationSearchWithTagsResponseDTO>("market/fullsearchwithtags", urlQuery);
    }

    public void FullSearchWithTags(string query, int tagId, bool searchByMarketCode, bool searchByMarketName, bool spreadProductType, bool cfdProductType, bool binaryProductType, bool includeOptions, int maxResults, bool useMobileShortName, int? tradingAccountId, Action<FullMarketInformationSearchWithTagsResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      string urlQuery = string.Format("Query={0}&TagId={1}&SearchByMarketCode={2}&SearchByMarketName={3}&SpreadProductType={4}&CfdProductType={5}&BinaryProductType={6}&includeOptions={7}&MaxResults={8}&UseMobileShortName={9}", query, tagId, searchByMarketCode, searchByMarketName, spreadProductType, cfdProductType, binaryProductType, includeOptions, maxResults, useMobileShortName);

      if (tradingAccountId.HasValue)
      {
        urlQuery = string.Format("{0}&TradingAccountId={1}", urlQuery, tradingAccountId.Value);
      }

      SendGetRequest("market/fullsearchwithtags", onRes, onError, urlQuery);
    }

    /// <summary>
    /// Get system lookup.
    /// </summary>
    /// <param name="lookupEntityName">The lookup entity name.</param>
    /// <param name="cultureId">The culture id.</param>
    public void GetSystemLookup(string lookupEntityName, string cultureId, Action<ApiLookupResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      SendGetRequest("message/lookup", onRes, onError, string.Format("LookupEntityName={0}&CultureId={1}", lookupEntityName, cultureId));
    }

    /// <summary>
    /// Get system lookup.
    /// </summary>
    /// <param name="lookupEntityName">The lookup entity name.</param>
    /// <param name="cultureId">The culture id.</param>
    public ApiLookupResponseDTO GetSystemLookup(string lookupEntityName, string cultureId)
    {
      return SendGetRequest<ApiLookupResponseDTO>("message/lookup", string.Format("LookupEntityName={0}&CultureId={1}", lookupEntityName, cultureId));
    }

    /// <summary>
    /// Lists the open positions.
    /// </summary>
    /// <param name="cradingAccountId">The cradingAccountId.</param>
    public ListOpenPositionsResponseDTO ListOpenPositions(int cradingAccountId)
    {
      // The argument is sent as ClientAccountId even though the parameter name refers to a trading
      // account.
      return SendGetRequest<ListOpenPositionsResponseDTO>("order/openpositions", "ClientAccountId=" + cradingAccountId);
    }

    /// <summary>
    /// Place STOP or LIMIT order for the signed in user.
    /// </summary>
    public void Order(NewStopLimitOrderRequestDTO order, Action<ApiTradeOrderResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      this.SendPostRequest("order/newstoplimitorder", order, onRes, onError);
    }

    /// <summary>
    /// Places STOP or LIMIT order for the signed in user
    /// </summary>
    public ApiTradeOrderResponseDTO Order(NewStopLimitOrderRequestDTO order)
    {
      return this.SendPostRequest<ApiTradeOrderResponseDTO>("order/newstoplimitorder", order);
    }

    /// <summary>
    /// Place trade order for the signed in user.
    /// </summary>
    public void Trade(NewTradeOrderRequestDTO trade, Action<ApiTradeOrderResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      this.SendPostRequest("order/newtradeorder", trade, onRes, onError);
    }

    public ApiTradeOrderResponseDTO Trade(NewTradeOrderRequestDTO trade)
    {
      return this.SendPostRequest<ApiTradeOrderResponseDTO>("order/newtradeorder", trade);
    }

    /// <summary>
    /// Cancel an order e.g. open position.
    /// e.g. If you wanted to cancel an Open Position order and you know the order Id then you should specify the order Id unless Position Reference is specified.
    /// </summary>
    public void CancelOrder(CancelOrderRequestDTO request, Action<ApiTradeOrderResponseDTO> onRes, Action<ErrorDTO> onError)
    {
      this.SendPostRequest("order/cancel", request, onRes, onError);
    }

    public ApiTradeOrderResponseDTO CancelOrder(CancelOrderRequestDTO request)
    {
      return this.SendPostRequest<ApiTradeOrderResponseDTO>("order/cancel", request);
    }

    /// <summary>
    /// List all trade history.
    /// </summary>
    /// <param name="tradingAccountId">The trading account id.</param>
    public ListTradeHistoryResponseDTO ListTradeHistory(int? tradingAccountId, int maxResults)
    {
      // MaxResults is always sent; the account filter is added only when tradingAccountId has a
      // value, e.g. 20 and 7 give "MaxResults=20&TradingAccountId=7".
      string query = "MaxResults=" + maxResults;
      if (tradingAccountId.HasValue)
      {
        query = string.Format("{0}&TradingAccountId={1}", query, tradingAccountId.Value);
      }
      return SendGetRequest<ListTradeHistoryResponseDTO>("order/tradehistory", query);
    }

    /// <summary>
    /// List the STOP and LIMIT order history.
    /// </summary>
    /// <param name="tradingAccountId">The trading account id.</param>
    /// <param name="maxResults">The max results.</param>
    public ListStopLimitOrderHistoryResponseDTO ListStopLimitOrderHistory(int? tradingAccountId, int maxResults)
    {
      string query = "MaxResults=" + maxResults;
      if (tradingAccountId.HasValue)
      {
        query = string.Format("{0}&TradingAccountId={1}", query, tradingAccountId.Value);
      }
      return SendGetRequest<ListStopLimitOrderHistoryResponseDTO>("order/stoplimitorderhistory", query);
    }

    /// <summary>
    ///  Get an open position for the given order id.
    /// </summary>
    /// <param name="orderId">The order id.</param>
    public GetOpenPositionResponseDTO GetOpenPosition(string orderId)
    {
      // Unlike the other actions, this path starts with "/TradingApi/", so the resulting URL
      // depends on how the base class joins the action to its server address.
      string query = string.Format("/TradingApi/order/{0}/openposition", orderId);
      return SendGetRequest<GetOpenPositionResponseDTO>(query);
    }

    /// <summary>
    ///  Get an order for the given order id.
    /// </summary>
    /// <param name="orderId">The order id.</param>
    public GetOrderResponseDTO GetOrder(string orderId)
    {

      return SendGetRequest<GetOrderResponseDTO>("order/" + orderId);
    }
    /// <summary>
    /// Update the order details.
    /// </summary>
    /// <param name="request">UpdateTradeOrderRequestDTO.</param>
    /// <returns>ApiTradeOrderResponseDTO</returns>
    public ApiTradeOrderResponseDTO UpdateTrade(UpdateTradeOrderRequestDTO request)
    {
      return SendPostRequest<ApiTradeOrderResponseDTO>("order/updatetradeorder", request);
    }

    ///<summary>
    /// Update the order details.
    /// </summary>
    /// <param name="request">UpdateTradeOrderRequestDTO.</param>
    /// <param name="onSuccess">Action<ApiTradeOrderResponseDTO></param>
    /// <param name="onError">Action<ErrorDTO></param>
    public void UpdateTrade(UpdateTradeOrderRequestDTO request, Action<ApiTradeOrderResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      this.SendPostRequest("order/updatetradeorder", request, onSuccess, onError);
    }

    ///<summary>
    /// Updates the details for the given STOP or LIMIT order.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="onSuccess">On response success.</param>
    /// <param name="onError">On response error.</param>
    public void UpdateOrder(UpdateStopLimitOrderRequestDTO request, Action<ApiTradeOrderResponseDTO> onSuccess, Action<ErrorDTO> onError)
    {
      this.SendPostRequest("order/updatestoplimitorder", request, onSuccess, onError);
    }

    /// <summary>
    /// Update existing STOP and LIMIT order details.
    /// </summary>
    /// <param name="request">UpdateStopLimitOrderRequestDTO.</param>
    /// <returns>ApiTradeOrderResponseDTO</returns>
    public ApiTradeOrderResponseDTO UpdateOrder(UpdateStopLimitOrderRequestDTO request)
    {
      return SendPostRequest<ApiTradeOrderResponseDTO>("order/updatestoplimitorder", request);
    }

    /// <summary>
    /// Request client watchlist information (RestAPI).
    /// </summary>
    /// <returns>ListWatchlistResponseDTO</returns>
    public ListWatchlistResponseDTO GetWatchlists()
    {
      return SendGetRequest<ListWatchlistResponseDTO>("watchlists");
    }

    /// <summary>
    /// Send a request to save a watchlist to the client. To save a watchlist a watchlist Id must be sent 
    /// identifying an existing watchlist to update or no watchlist to create a new one. Markets held in the 
    /// watchlist do not need to be sent in the same order as they were received in for saving to maintain 
    /// the position of the market!
    /// </summary>
    /// <param name="request">ApiSaveWatchlistRequestDTO</param>
    /// <returns>ApiSaveWatchlistResponseDTO</returns>
    public ApiSaveWatchlistResponseDTO SaveWatchlist(ApiSaveWatchlistRequestDTO request)
    {
      return SendPostRequest<ApiSaveWatchlistResponseDTO>("watchlist/Save", request);
    }

    /// <summary>
    /// Deletes the watchlist.
    /// </summary>
    /// <param name="request">The delete watchlist request.</param>
    public ApiDeleteWatchlistResponseDTO DeleteWatchlist(ApiDeleteWatchlistRequestDTO request)
    {
      return SendPostRequest<ApiDeleteWatchlistResponseDTO>("watchlist/delete", request);
    }

    /// <summary>
    /// Get existing margin allocation profiles
    /// </summary>
    /// <param name="tradingAccountId">The trading account id.</param>
    public AllocationProfilesResponseDTO GetExistingProfiles(int? tradingAccountId)
    {
      // With no account the query is null, and BuildQuery then adds no separator, giving only the
      // user name and session parameters.
      string query = tradingAccountId.HasValue ? "TradingAccountId=" + tradingAccountId : null;
      return SendGetRequest<AllocationProfilesResponseDTO>("tradingadvisor/allocationprofiles", query);
    }

    /// <summary>
    /// Get list of managed client accounts.
    /// </summary>
    /// <param name="tradingAccountId">The trading account id.</param>
    public GetManagedClientsResponseDTO GetManagedClients(int? tradingAccountId)
    {
      string query = tradingAccountId.HasValue ? "TradingAccountId=" + tradingAccountId : null;
      return SendGetRequest<GetManagedClientsResponseDTO>("tradingadvisor/managedclients", query);
    }

    /// <summary>
    /// Saves margin allocation profile
    /// </summary>
    /// <param name="request">The request.</param>
    public SaveProfileResponseDTO SaveProfile(SaveProfileRequestDTO request)
    {
      return SendPostRequest<SaveProfileResponseDTO>("tradingadvisor/allocationprofile/save", request);
    }


    /// <summary>
    /// Get Managed Client Accounts Margin
    /// </summary>
    public GetManagedClientAccountsMarginResponseDTO GetManagedClientAccountsMargin()
    {
      return SendGetRequest<GetManagedClientAccountsMarginResponseDTO>("margin/managedclientaccountsmargin");
    }

    /// <summary>
    /// Get Client Account Margin
    /// </summary>
    /// <param name="clientAccountId">The client account id.</param>
    public ClientAccountMarginDTO GetClientAccountMargin(int clientAccountId)
    {
      return SendGetRequest<ClientAccountMarginDTO>("margin/clientaccountmargin", "clientaccountid=" + clientAccountId);
    }

    /// <summary>
    /// Get Client Account Margin
    /// </summary>
    /// <param name="clientAccountId">The client account id.</param>
    public void GetClientAccountMargin(int clientAccountId, Action<ClientAccountMarginDTO> onSuccess, Action<ErrorDTO> onError)
    {
      SendGetRequest("margin/clientaccountmargin", onSuccess, onError, "clientaccountid=" + clientAccountId);
    }

    /// <summary>
    /// Deletes specified margin profile
    /// </summary>
    /// <param name="request">The request.</param>
    public DeleteProfileResponseDTO DeleteProfile(DeleteProfileRequestDTO request)
    {
      return SendPostRequest<DeleteProfileResponseDTO>("tradingadvisor/allocationprofile/delete", request);
    }

    /// <summary>
    /// Requests client preference for a key.
    /// </summary>
    /// <param name="request">The request.</param>
    public GetClientPreferenceResponseDTO GetClientPreference(GetClientPreferenceRequestDTO request)
    {
      // The action string is sent as the relative path.
      return SendPostRequest<GetClientPreferenceResponseDTO>("clientpreference/get", request);
    }

    /// <summary>
    /// Requests client preferences.
    /// </summary>
    /// <param name="request">The request.</param>
    public GetClientPreferencesResponseDto GetClientPreferences(GetClientPreferencesRequestDto request)
    {
      return SendPostRequest<GetClientPreferencesResponseDto>("clientpreference/getlist", request);
    }

    /// <summary>
    /// Saves client preference.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>SaveClientPreferenceResponseDTO.</returns>
    public SaveClientPreferenceResponseDTO SaveClientPreference(SaveClientPreferenceRequestDTO request)
    {
      return SendPostRequest<SaveClientPreferenceResponseDTO>("clientpreference/save", request);
    }

    /// <summary>
    /// Get all PriceAlerts
    /// </summary>
    /// <returns>PriceAlertResponseDTO</returns>
    public PriceAlertResponseDTO GetPriceAlerts()
    {
      return SendGetRequest<PriceAlertResponseDTO>(@"pricealert");
    }

    /// <summary>
    /// Add or edit a price alert.
    /// </summary>
    /// <param name="alert">The alert.</param>
    public int SavePriceAlert(SaveAlertRequestDTO alert)
    {
      // The response body is read directly as an int rather than as a response DTO.
      return SendPostRequest<int>(@"pricealert", alert);
    }

    /// <summary>
    /// Delete a price alert request.
    /// </summary>
    /// <param name="alertId">The alert id.</param>
    public bool DeletePriceAlert(string alertId)
    {
      // The alert id is a path segment and the body is null; the result is read directly as a
      // bool.
      return SendPostRequest<bool>(@"pricealert/delete/" + alertId, null);
    }

    #endregion

    #region ServicesClientBase Members

    /// <summary>
    /// Called by the base class for every request; authentication travels in the query string
    /// rather than in headers.
    /// </summary>
    protected override string BuildQuery(string query)
    {
      // An "&" is added only when there is a caller query, so an empty or null query does not
      // leave a trailing separator.
      string separator = string.IsNullOrEmpty(query) ? string.Empty : "&";

      // The user name and session are inserted without encoding, e.g. user "bob", session "abc"
      // and query "MaxResults=5" give "userName=bob&session=abc&MaxResults=5".
      return string.Format("userName={0}&session={1}{2}{3}", _sessionManager.UserName, _sessionManager.SessionId, separator, query);
    }

    #endregion

    #region Dispose Members
    public void Dispose()
    {
    }
    #endregion
  }
}
