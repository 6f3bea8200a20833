/*
 * Declares the callback-based operations that client code uses for sessions, accounts, market data
 * and search, orders and trades, watchlists, allocation profiles, preferences, news, messages and
 * price alerts. Every member returns void. Most deliver their outcome through a typed onResult
 * delegate or an onError delegate that receives an ErrorDTO, so callers handle both paths rather
 * than reading a return value. Market subscription, ClearQueue and ProcessRequest take no
 * callbacks at all. Several calls accept a CancellationToken, and only GetSystemLookups and
 * ProcessRequest let the caller pick a RequestPriority.
 */
using System;
using System.Threading;
using IxneDor.Core;
using SolnoTix.Algo;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Services
{
	public interface IQueueFacade
	{
		/// <summary>
		/// Takes no arguments and no callbacks, so the caller gets no signal of when it has
		/// finished or whether it succeeded.
		/// </summary>
		void ClearQueue();

		/// <summary>
		/// The single-id members and the array forms SubscribeMarkets and UnsubscribeMarkets sit
		/// side by side, and none of the four reports a result or an error back to the caller.
		/// </summary>
		void SubscribeMarket(int id);

		void UnsubscribeMarket(int id);

		void UnsubscribeMarkets(int[] ids);

		void SubscribeMarkets(int[] ids);

		/// <summary>
		/// onResult carries only a bool, so a caller that needs to know why a change failed has
		/// only onError to go on.
		/// </summary>
		void ChangePassword(string password, string newPassword, Action<bool> onResult, Action<ErrorDTO> onError);

		void GetClientAccountMargin(Action<SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO> onResult, Action<ErrorDTO> onError);

		void SubmitFeedback(FeedbackType feedbackType, string comments, Action<FeedbackSubmitResponseDTO> onResult, Action<ErrorDTO> onError);

		void ClientMessageReply(int messageId, bool isTextResponse, string textResponse, Action<ClientMessageReplyResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetClientMessages(int cultureId, Action<ClientMessagesResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetNewsDetail(string source, string storyId, Action<GetNewsDetailResponseDTO> onResult, Action<ErrorDTO> onError);

		void ListNewsHeadlines(ListNewsHeadlinesRequestDTO request, Action<ListNewsHeadlinesResponseDTO> onResult, Action<ErrorDTO> onError);

		void SimulateTrade(NewTradeOrderRequestDTO order, Action<ApiSimulateTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void TagLookup(Action<MarketInformationTagLookupResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetPriceTicks(int marketId, int tickCount, Action<GetPriceTickResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetPriceBars(int marketId, PeriodType periodType, SolnoTix.Enums.PriceType priceType, int itemCount, Action<MarketHistoryDTO> onResult, Action<ErrorDTO> onError);

		void GetTradingAccounts(CancellationToken cancellationToken, Action<AccountInformationResponseDTO> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// The CancellationToken comes after the priority here, while Login, GetTradingAccounts and
		/// GetServerSettings take it as their first parameter, so argument order must be checked
		/// per method.
		/// </summary>
		void GetSystemLookups(int cultureId, SystemLookupType lookupType, RequestPriority priority, CancellationToken cancellationToken, Action<ApiLookupResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetSupportedLaguages(CancellationToken cancellationToken, Action<ApiLookupResponseDTO> onResult, Action<ErrorDTO> onError);

		void ListCdfMarkets(string namePattern, Action<ListCfdMarketsResponseDTO> onResult, Action<ErrorDTO> onError);

		void ListMarketInformationSearch(string namePattern, Action<ListMarketInformationResponseDTO> onResult, Action<ErrorDTO> onError);

		void ListOpenPositions(Action<ListOpenPositionsResponseDTO> onResult, Action<ErrorDTO> onError);

		void Login(CancellationToken cancellationToken, string userName, string password, Action<CreateSessionResponseDTO> onResult, Action<ErrorDTO> onError);

		void Logout(Action<SessionDeletionResponseDTO> onResult, Action<ErrorDTO> onError);

		void Order(NewStopLimitOrderRequestDTO order, Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void Trade(NewTradeOrderRequestDTO order, Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void CancelOrder(int orderId, int tradingAccountId, Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// clientAccountId is nullable, so callers may pass null. ListActiveOrders,
		/// GetExistingProfiles and GetManagedClients accept a nullable tradingAccountId in the same
		/// way.
		/// </summary>
		void ListTradeHistory(int maxResults, int? clientAccountId, Action<ListTradeHistoryResponseDTO> onResult, Action<ErrorDTO> onError);

		void ListStopLimitOrderHistory(int maxResults, int? clientAccountId, Action<ListStopLimitOrderHistoryResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetOrder(int orderId, Action<GetOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetOpenPosition(int orderId, Action<GetOpenPositionResponseDTO> onResult, Action<ErrorDTO> onError);

		void UpdateTrade(UpdateTradeOrderRequestDTO order, Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void UpdateOrder(UpdateStopLimitOrderRequestDTO order, Action<ApiTradeOrderResponseDTO> onResult, Action<ErrorDTO> onError);

		void LoadMissingMarkets(int[] missingMarkets, Action<ListMarketInformationResponseDTO> onResult, Action<ErrorDTO> onError);

		void SearchMarketsWithTags(SearchWithTagsParams p, Action<MarketInformationSearchWithTagsResponseDTO> onResult, Action<ErrorDTO> onError);

		void FullSearchMarketsWithTags(FullSearchWithTagsParams p, Action<FullMarketInformationSearchWithTagsResponseDTO> onResult, Action<ErrorDTO> onError);

		void DeleteWatchlist(int watchlistId, Action<ApiDeleteWatchlistResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetWatchlists(Action<ListWatchlistResponseDTO> onResult, Action<ErrorDTO> onError);

		void SaveWatchlist(ApiClientAccountWatchlistDTO watchlist, Action<ApiSaveWatchlistResponseDTO> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// This is the batch counterpart of SaveWatchlist, but it answers with a
		/// ListWatchlistResponseDTO rather than an ApiSaveWatchlistResponseDTO for each item.
		/// </summary>
		void SaveWatchlists(System.Collections.Generic.IEnumerable<ApiClientAccountWatchlistDTO> watchlist, Action<ListWatchlistResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetServerSettings(CancellationToken cancellationToken, int cultureId, Action<INameValuePair<string>[]> onResult, Action<ErrorDTO> onError);

		void ListActiveOrders(int? tradingAccountId, Action<ListActiveOrdersResponseDTO> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// A C# optional-parameter default is copied into each call site at compile time. Changing
		/// UiInitiated here therefore affects only callers that are recompiled, and a different
		/// default on an implementing class is ignored when the call is made through this
		/// interface.
		/// </summary>
		void ProcessRequest(IRequest request, RequestPriority priority = RequestPriority.UiInitiated);

		void GetVersionInformation(CancellationToken cancellationToken, Action<GetVersionInformationResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetExistingProfiles(int? tradingAccountId, Action<AllocationProfilesResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetManagedClients(int? tradingAccountId, Action<GetManagedClientsResponseDTO> onResult, Action<ErrorDTO> onError);

		void SaveProfile(SaveProfileRequestDTO profile, Action<SaveProfileResponseDTO> onResult, Action<ErrorDTO> onError);

		void GetManagedClientAccountsMargin(Action<GetManagedClientAccountsMarginResponseDTO> onResult, Action<ErrorDTO> onError);

		void DeleteProfile(DeleteProfileRequestDTO accounts, Action<DeleteProfileResponseDTO> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// onResult receives a plain object, so the caller must know which concrete type belongs to
		/// each preference type and cast it. GetClientPreferences instead delivers typed
		/// ClientPreferenceDTO entries.
		/// </summary>
		void GetClientPreference(Enums.ClientPreferenceType preferenceType,Action<object> onResult, Action<ErrorDTO> onError);

		void GetClientPreferences(Enums.ClientPreferenceType[] preferenceTypes, Action<SolnoTix.Services.DataObjects.ClientPreferenceDTO[]> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// preferenceValue is untyped, and nothing in this signature ties its runtime type to
		/// preferenceType.
		/// </summary>
		void SaveClientPreference(Enums.ClientPreferenceType preferenceType, object preferenceValue, Action<bool> onResult, Action<ErrorDTO> onError);

		void GetTranslation(string key, Action<string> onResult, Action<ErrorDTO> onError);

		//Price Alerts//
		void GetPriceAlerts(Action<DataObjects.Alerts.PriceAlertResponseDTO> onResult, Action<ErrorDTO> onError);

		void DeletePriceAlert(int id, Action<bool> onResult, Action<ErrorDTO> onError);

		/// <summary>
		/// The outcome arrives as a bare int through onResult, unlike most members here, which
		/// deliver a response DTO.
		/// </summary>
		void SavePriceAlert(DataObjects.Alerts.SaveAlertRequestDTO alert, Action<int> onResult, Action<ErrorDTO> onError);
	}
}
