/*
 * Client for the DMA trading API, built on the shared trading client base but pointed at the
 * server's DMA address. Most order calls first look up the trading account for the request's
 * market. They write that account into the request object the caller passed in and then send it
 * through the channel, each call passed through ExceptionWrappingBehavior. CancelDmaOrder builds
 * its own request with a generated cancel id, while ListActiveDmaOrders sends the caller's account
 * id unchanged.
 */
namespace SolnoTix.Services.Server.Clients
{
	using System;
	using System.Threading.Tasks;

	using IxneDor.Helpers;
	using GALVENO.Services;
	using GALVENO.Services.Time;

	using SolnoTix.Services.DataObjects.Requests;

	using Prism.Events;

	using System.ServiceModel;

	using SolnoTix.Services.DataObjects;
	using SolnoTix.Services.DataObjects.Responses;
	using SolnoTix.Services.Interfaces;
	using SolnoTix.Services.Markets;

	public class DmaTradingClient : TradingApiClientBase<IDmaTradingClient>
	{
		private readonly ITimeService _timeService;

		public DmaTradingClient(ISession session, IServerRegistry serverRegistry, IEventAggregator eventAggregator, ITimeService timeService, Func<IMarketsService> marketService)
			: base(session, serverRegistry, eventAggregator, marketService)
		{
			this._timeService = timeService;
		}

		protected override EndpointAddress ToEndpoint(ServerInfo info)
		{
			// Overrides the base, so channels created by CreateChannel target DmaApiUrl instead of
			// RestApiUrl.
			return new EndpointAddress(info.DmaApiUrl);
		}

		public async Task<CancelDmaOrderResponseDTO> CancelDmaOrder(string orderId, int marketId)
		{
			// The cancel id is a fixed prefix followed by a timestamp of the time service's
			// current UTC time, so ids differ only as often as that timestamp changes.
			var cancelId = $"{"ATProCXL."}{DateTimeHelper.ToUnixFullTimestamp(this._timeService.UtcNow)}";

			// The account is the one the session holds for this market's info, found through
			// GetTradingAccount.
			var tradingAccountId = await this.GetTradingAccount(marketId);

			var requestDto = new CancelDmaOrderRequestDTO
			{
				MarketId = marketId,
				TradingAccountId = tradingAccountId,

				ClientOrderId = orderId,
				CancelClientOrderId = cancelId
			};

			return await ExceptionWrappingBehavior.WithExceptionWrapping(this.Channel.CancelDmaOrder(requestDto));
		}

		public Task<ListActiveDmaOrdersResponseDTO> ListActiveDmaOrders(int? tradingAccountId)
		{
			// No account lookup happens here: the given tradingAccountId, null included, goes to
			// the channel as is.
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.Channel.ListActiveDmaOrders(tradingAccountId));
		}

		public Task<ApiTradeOrderResponseDTO> NewTradeDmaOrder(NewTradeOrderRequestDTO request)
		{
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.SendDmaOrderRequest<ApiTradeOrderResponseDTO, NewTradeOrderRequestDTO>(
					request, this.Channel.NewTradeDmaOrder));
		}

		public async Task<DmaOrderResponseDTO> NewDmaOrder(NewDmaOrderRequestDTO request)
		{
			var tradingAccountId = await this.GetTradingAccount(request.Order.MarketId);

			// Overwrites any account id the caller set on the order.
			request.Order.TradingAccountId = tradingAccountId;

			return await ExceptionWrappingBehavior.WithExceptionWrapping(this.Channel.NewDmaOrder(request));
		}

		public Task<ApiTradeOrderResponseDTO> UpdateTradeDmaOrder(UpdateTradeOrderRequestDTO request)
		{
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.SendDmaOrderRequest<ApiTradeOrderResponseDTO, UpdateTradeOrderRequestDTO>(request, this.Channel.UpdateTradeDmaOrder));
		}

		public Task<ApiTradeOrderResponseDTO> NewStopLimitDmaOrder(NewStopLimitOrderRequestDTO request)
		{
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.SendDmaOrderRequest<ApiTradeOrderResponseDTO, NewStopLimitOrderRequestDTO>(request, this.Channel.NewStopLimitDmaOrder));
		}

		public Task<ApiTradeOrderResponseDTO> UpdateStopLimitDmaOrder(UpdateStopLimitOrderRequestDTO request)
		{
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.SendDmaOrderRequest<ApiTradeOrderResponseDTO, UpdateStopLimitOrderRequestDTO>(request, this.Channel.UpdateStopLimitDmaOrder));
		}

		public Task<ApiTradeOrderResponseDTO> CancelOrder(CancelOrderRequestDTO request)
		{
			return ExceptionWrappingBehavior.WithExceptionWrapping(
				this.SendDmaOrderRequest<ApiTradeOrderResponseDTO, CancelOrderRequestDTO>(request, this.Channel.CancelOrder));
		}

		/// <summary>
		/// Shared path for order calls taking a TradingRequestDTO: the request's MarketId selects
		/// the account, which replaces TradingAccountId on the caller's object before getRequest
		/// sends it.
		/// </summary>
		private async Task<TResponse> SendDmaOrderRequest<TResponse, TRequest>(TRequest requestDTO, Func<TRequest, Task<TResponse>> getRequest)
			where TRequest : TradingRequestDTO
		{
			int tradingAccountId;

			tradingAccountId = await this.GetTradingAccount(requestDTO.MarketId);

			requestDTO.TradingAccountId = tradingAccountId;

			return await ExceptionWrappingBehavior.WithExceptionWrapping(getRequest(requestDTO));
		}
	}
}
