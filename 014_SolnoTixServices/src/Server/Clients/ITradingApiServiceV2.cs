namespace SolnoTix.Services.Server.Clients
{
    using System.Threading.Tasks;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.DataObjects.Requests;
    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.DataObjectsV2.Requests;
    using SolnoTix.Services.DataObjectsV2.Responses;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Queues.Mappers.DataObjects;

    /// <summary>
    /// Defines the <see cref="ITradingApiServiceV2" />
    /// </summary>
    public interface ITradingApiServiceV2
    {
        /// <summary>
        /// Get a list of client messages.
        /// </summary>
        /// <returns>The <see cref="Task{ClientMessageDTO[]}"/></returns>
        Task<ClientMessageDTO[]> GetClientMessages(int cultureId);

        /// <summary>
        /// The ClientMessageReply
        /// </summary>
        /// <param name="messageId">The messageId<see cref="int"/></param>
        /// <param name="isTextResponse">The isTextResponse<see cref="bool"/></param>
        /// <param name="textResponse">The textResponse<see cref="string"/></param>
        /// <returns>The <see cref="Task{ClientMessageReplyResponseDTO}"/></returns>
        Task<ClientMessageReplyResponseDTO> ClientMessageReply(int messageId, bool isTextResponse, string textResponse);

        /// <summary>
        /// The GetClientAccountMargin
        /// </summary>
        /// <returns>The <see cref="Task{ClientAccountMarginDTO}"/></returns>
        Task<ClientAccountMarginDTO> GetClientAccountMargin();

        /// <summary>
        /// The GetManagedClientAccountsMargin
        /// </summary>
        /// <returns>The <see cref="Task{GetManagedClientAccountsMarginResponseDTO}"/></returns>
        Task<GetManagedClientAccountsMarginResponseDTO> GetManagedClientAccountsMargin();

        /// <summary>
        /// The TagLookup
        /// </summary>
        /// <returns>The <see cref="Task{MarketInformationTagLookupResponseDTO}"/></returns>
        Task<MarketInformationTagLookupResponseDTO> TagLookup();

        /// <summary>
        /// Gets the client and trading account information
        /// </summary>
        /// <returns>The <see cref="Task{AccountResultDTO}"/> results.</returns>
        Task<AccountResultDTO> GetClientAndTradingAccount();

        /// <summary>
        /// Saves a price alert
        /// </summary>
        /// <param name="alert">The <see cref="SavePriceAlertRequestDTO"/></param>
        /// <returns>The <see cref="Task{SavePriceAlertResponseDTO}"/> results.</returns>
        Task<SavePriceAlertResponseDTO> SavePriceAlert(SavePriceAlertRequestDTO alert);

        /// <summary>
        /// Saves the client preferences
        /// </summary>
        /// <param name="request">The <see cref="SaveClientPreferenceRequestDTOv2"/></param>
        /// <returns>The <see cref="Task{SaveClientPreferenceResponseDTO}"/> results.</returns>
        Task<SaveClientPreferenceResponseDTO> SaveClientPreference(SaveClientPreferenceRequestDTOv2 request);

        /// <summary>
        /// Gets the client preferences
        /// </summary>
        /// <param name="preferenceTypes">The <see cref="ClientPreferenceType"/> values</param>
        /// <returns> The <see cref="Task{GetClientPreferencesResponseDto}"/> results.</returns>
        Task<GetClientPreferencesResponseDto> GetClientPreferences(ClientPreferenceType[] preferenceTypes);

        /// <summary>
        /// The GetClientPreference
        /// </summary>
        /// <param name="request">The request<see cref="GetClientPreferenceRequestDTO"/></param>
        /// <returns>The <see cref="Task{GetClientPreferenceResponseDTO}"/></returns>
        Task<GetClientPreferenceResponseDTO> GetClientPreference(GetClientPreferenceRequestDTO request);

        /// <summary>
        /// Gets the list of watchlist.
        /// </summary>
        /// <returns>The <see cref="Task{ListWatchlistResponseDTO}"/> results.</returns>
        Task<ListWatchlistResponseDTO> GetWatchlists();

        /// <summary>
        /// Saves the watchlist.
        /// </summary>
        /// <param name="request">The <see cref="ApiSaveWatchlistRequestDTO"/></param>
        /// <returns>The result <see cref="Task{ApiSaveWatchlistResponseDTO}"/>.</returns>
        Task<ApiSaveWatchlistResponseDTO> SaveWatchlist(ApiSaveWatchlistRequestDTO request);

        /// <summary>
        /// Deletes the watchlist.
        /// </summary>
        /// <param name="watchlistId">The watchlist id.</param>
        /// <returns>The result <see cref="Task{ApiDeleteWatchlistResponseDTO}"/>.</returns>
        Task<ApiDeleteWatchlistResponseDTO> DeleteWatchlist(int watchlistId);

        /// <summary>
        /// The GetMarketInformation
        /// </summary>
        /// <param name="id">The id<see cref="int"/></param>
        /// <returns>The <see cref="Task{GetMarketInformationResponseDTO}"/></returns>
        Task<GetMarketInformationResponseDTO> GetMarketInformation(int id);

        /// <summary>
        /// Gets a list of conversion rate FX markets.
        /// </summary>
        /// <returns>A list of DTOs containing information of conversion rate FX markets.</returns>
        Task<ConversionRateFxMarketsResponseDTO> GetConversionRateFxMarkets();

        /// <summary>
        /// Get an order detail.
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns>
        /// A list of DTOs containing information of a single order.
        /// </returns>
        Task<GetOrderResponseDTO> GetOrder(int orderId);
    }
}
