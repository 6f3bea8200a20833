/*
 * Declares the version 2 REST contract of the trading API as a WCF service. Each operation returns
 * a Task, and WCF maps it to an HTTP verb and a URI under /v2/. JSON bodies are sent bare, so a
 * POST body is the request DTO itself and a reply is the response DTO itself, with no wrapper
 * element. Reads use GET, saves use POST and watchlist removal uses DELETE. Every operation
 * declares ErrorDTO as its fault detail and carries MessageLoggerBehavior. The contract extends
 * IDisposable, so a client or channel typed by it can be disposed after use.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjectsV2.Requests;
using SolnoTix.Services.DataObjectsV2.Responses;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Behaviors;

namespace SolnoTix.Services.Server.Contracts
{
    /// <summary>
    /// WCF fills each UriTemplate variable from the request by name. Path variables such as {id}
    /// and {orderId} must be string parameters, while query variables may be int and are converted
    /// from text. For example, GET /v2/market/123/information?clientAccountId=45 calls
    /// GetMarketInformation("123", 45). ClientMessageReply is exposed under the operation name
    /// ClientMessageTextReply, which is set on its attribute, so the contract name differs from the
    /// method name. GetClientPreferences receives all of its keys as a single query string value.
    /// </summary>
    [ServiceContract]
    public interface ITradingApiClientV2 : IDisposable
    {
        #region Authentication

        /// <summary>
        ///     Get the Client and Trading Account
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/UserAccount/ClientAndTradingAccount", ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<AccountResultDTO> GetClientAndTradingAccount();

        #endregion

        #region Alerts

        /// <summary>
        ///     Create or Update a price alert
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/priceAlert/save", RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<SavePriceAlertResponseDTO> SavePriceAlert(SavePriceAlertRequestDTO alert);

        #endregion

        #region Market

        /// <summary>
        ///     Looks up the market tags.
        /// </summary>
        /// <param name="clientAccountId">Client Account ID</param>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/market/tagLookup?clientAccountId={clientAccountId}", ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<MarketInformationTagLookupResponseDTO> TagLookup(int clientAccountId);

        #endregion

        #region ClientMessage

        /// <summary>
        ///     Gets the client messages.
        /// </summary>
        /// <param name="cultureId">Culture of the client.</param>
        /// <param name="clientAccountId">ClientAccountId of the client.</param>
        /// <returns>ClientMessageResponseDTO.</returns>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/message/ClientCommunicationMessages?cultureId={cultureId}&clientAccountId={clientAccountId}", ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ClientMessagesResponseDTO> GetClientMessages(int cultureId, int clientAccountId);

        /// <summary>
        ///     To save the client message reply.
        /// </summary>
        /// <param name="request">ClientMessageReplyRequestDTO.</param>
        /// <returns>ClientMessageReplyResponseDTO.</returns>
        [OperationContract(Name = "ClientMessageTextReply")]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/message/ClientCommunicationMessageResponse", RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ClientMessageReplyResponseDTO> ClientMessageReply(ClientMessageTextReplyDTOv2 request);

        #endregion

        #region ClientPreference

        /// <summary>
        ///     Saves a preference for client.
        /// </summary>
        /// <returns>SaveClientPreferenceResponseDTO.</returns>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/clientPreference/save", RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<SaveClientPreferenceResponseDTO> SaveClientPreference(SaveClientPreferenceRequestDTOv2 request);

        /// <summary>
        ///     Gets the list of Preferences.
        /// </summary>
        /// <returns>GetClientPreferenceResponseDTO</returns>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/clientPreference/list?keys={keys}&clientAccountId={clientAccountId}", ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetClientPreferencesResponseDto> GetClientPreferences(string keys, int clientAccountId);

        /// <summary>
        ///     Gets a single Preference.
        /// </summary>
        /// <param name="key">key of preference</param>
        /// <param name="clientAccountId">Client Account ID</param>
        /// <returns>GetClientPreferenceResponseDTO</returns>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/clientPreference?key={key}&clientAccountId={clientAccountId}", ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetClientPreferenceResponseDTO> GetClientPreference(string key, int clientAccountId);

        #endregion

        #region Watchlist
        /// <summary>
        /// Gets the watchlists
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/watchlists?clientAccountId={clientAccountId}",
            ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ListWatchlistResponseDTO> GetWatchlists(int clientAccountId);

        /// <summary>
        /// Saves a watchlist
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/v2/watchlists/save", RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request);

        /// <summary>
        /// Deletes a watchlist
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "DELETE", BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/v2/watchlists?watchlistId={watchlistId}&clientAccountId={clientAccountId}", RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(int watchlistId, int clientAccountId);
        #endregion

        #region PublicMarket

        /// <summary>
        /// Gets the market information for a market.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/v2/market/{id}/information?clientAccountId={clientAccountId}",
            ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetMarketInformationResponseDTO> GetMarketInformation(string id, int clientAccountId);

        #endregion

        #region Market

        /// <summary>
        /// Gets the conversion-rate FX markets response for a client account. WCF converts the
        /// clientAccountId query value to int, so a non-numeric value fails before the operation is
        /// invoked. This operation sits in a second Market region and carries the same fault and
        /// behavior attributes as the rest of the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(UriTemplate = "/v2/market/conversionRateFxMarkets?clientAccountId={clientAccountId}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets(int clientAccountId);

        #endregion

        #region Margin

        /// <summary>
        /// Return account margin for client
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebGet(UriTemplate = "/v2/margin/clientAccountMargin?clientAccountId={clientAccountId}",
            BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<ClientAccountMarginDTO> GetClientAccountMargin(int clientAccountId);

        /// <summary>
        /// Return accounts margin for client managed accounts
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ErrorDTO))]
        [WebGet(UriTemplate = "/v2/margin/managedClientAccountsMargin?clientAccountId={clientAccountId}",
            BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin(int clientAccountId);

        #endregion

        #region Order

        /// <summary>
        /// Retrieves the specified order
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ErrorDTO))]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/v2/order/{orderId}?clientAccountId={clientAccountId}",
            ResponseFormat = WebMessageFormat.Json)]
        [MessageLoggerBehavior]
        Task<GetOrderResponseDTO> GetOrder(string orderId, int clientAccountId);

        #endregion
    }
}
