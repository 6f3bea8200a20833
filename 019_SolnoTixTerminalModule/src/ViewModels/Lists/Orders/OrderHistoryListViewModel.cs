/*
 * Loads the stop/limit order history for the session's trading account and shows it as a list of
 * row view models. The list reloads when the view loads, when the client account changes, and when
 * the streamer restarts successfully. Each reload takes a new generation number, clears the rows,
 * awaits the server call and then each market lookup, and stops as soon as a newer reload has
 * begun. A global-settings change re-renders the existing rows in place, and a localization change
 * rebuilds the number format used for the max-results value. MaxResults is saved and restored
 * through the state methods, and OnClose removes the subscriptions made in the constructor.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	using System;
	using System.Globalization;
	using System.Threading.Tasks;
	using IxneDor.Business.Events;
	using IxneDor.Collections;
	using GALVENO.Services.CiPrism;
	using SolnoTix;
	using SolnoTix.Enums;
	using SolnoTix.Interfaces;
	using GALVENO.UI;
	using GALVENO.UI.Commands;
	using GALVENO.UI.Interfaces;
	using GALVENO.UI.ViewModels;
	using GALVENO.UI.Workspaces;
	using SolnoTix.Services;
	using SolnoTix.Services.DataObjects.Responses;
	using SolnoTix.Services.Enums;
	using SolnoTix.Services.Events;
	using SolnoTix.Services.Interfaces;
	using SolnoTix.Services.Localization;
	using SolnoTix.Services.Markets;
	using SolnoTix.Services.Performance;
	using SolnoTix.Services.Performance.Counters;
	using SolnoTix.Services.Server.Clients;
	using SolnoTix.Services.SessionManagement;
	using Prism.Events;

	public class OrderHistoryListViewModel : ListViewModel<OrderHistoryViewModel>, IStatefulAware
	{
		internal const int NumberDecimalDigits = 0;

		private readonly IMarketsService _marketsService;
		private readonly ISession _session;
		private readonly ITradingApiService _tradingApiClient;
		private readonly IDataFormatter _dataFormatter;

		/// <summary>
		/// Nullable, with a default of 100; when it is null, the getter falls back to
		/// MaxResultsMinValue, which is 1.
		/// </summary>
		private int? _maxResults = 100;
		private NumberFormatInfo _maxResultsFormatInfo;
		/// <summary>
		/// Incremented at the start of each reload and compared again after every await, so that
		/// only the newest reload adds rows.
		/// </summary>
		private int _refreshGeneration;

		public IAsyncCommand RefreshOrderListCommand { get; }

		public IGridAware Grid { get; }

		public static int MaxResultsMinValue
		{
			get { return 1; }
		}

		public static int MaxResultsMaxValue
		{
			get { return 1000; }
		}

		public int MaxResults
		{
			get { return _maxResults ?? MaxResultsMinValue; }

			set { Set(ref _maxResults, value); }
		}

		public NumberFormatInfo MaxResultsFormatInfo
		{
			get { return _maxResultsFormatInfo; }

			set { Set(ref _maxResultsFormatInfo, value); }
		}

		public OrderHistoryListViewModel(
			IMarketsService marketsService,
			IEventAggregator eventAggregator,
			ITraderLocalizationRegistry localizationRegistry,
			ISession session,
			ITradingApiService tradingApiClient,
			IDataFormatter dataFormatter,
			IGridAware gridModel)
			: base(localizationRegistry, eventAggregator)
		{
			_marketsService = marketsService;
			_session = session;
			_tradingApiClient = tradingApiClient;
			_dataFormatter = dataFormatter;

			Grid = AddChild(gridModel);

			// The command runs the same reload as the event handlers, wrapped in a performance
			// counter under the Actions counter type.
			RefreshOrderListCommand = new AsyncCommand(OnRefreshOrderList, null).WithPerformance(PerformanceCounterType.Actions, EventActions.RefreshOrderHistory, null);

			EventAggregator.GetEvent<ClientAccountChangedEvent>().SubscribeTask(OnClientAccountChanged, ThreadOption.UIThread);

			EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
			this.EventAggregator?.GetEvent<StreamerRestartedEvent>()?.SubscribeTask(OnStreamerRestarted, ThreadOption.UIThread);

			// Built here so that MaxResultsFormatInfo has a value before any localization change
			// arrives.
			RefreshFormat();
		}

		private async Task OnStreamerRestarted(StreamerRestartedEventArgs args)
		{
			// A failed restart leaves the current rows untouched.
			if (args.Succeed)
			{
				await this.OnRefreshOrderList();
			}
		}

		private async Task OnClientAccountChanged(EventArgs args)
		{
			await OnRefreshOrderList();
		}

		private void OnGlobalSettingsChanged(EventArgs args)
		{
			// Re-renders the formatted text of each existing row rather than fetching the orders
			// again.
			Items.ForEach(e =>
						  {
							  e.RefreshFields();
						  });
		}

        async private Task OnRefreshOrderList()
		{
		    // When the session is not logged in, the method returns before clearing, so any
		    // earlier rows stay visible.
		    if (this._session.Status != SessionStatus.LoggedIn)
			{
				return;
			}

			// For example, reload A takes generation 1, and reload B starts during A's await and
			// takes 2. When A resumes, 1 != 2, so A adds nothing and only B's rows remain.
			// Clearing before the await leaves the list empty while the data loads.
			var generation = ++_refreshGeneration;
			Items.Clear();

		    // The session's TradingAccountId is used first, and the active account's id is used
		    // when it is null.
		    var orderList = await this._tradingApiClient.ListStopLimitOrderHistory(this._session.TradingAccountId ?? this._session.ActiveTradingAccount?.TradingAccountId, MaxResults);

			if (generation != _refreshGeneration)
			{
				return;
			}

			foreach (var order in orderList.StopLimitOrderHistory)
			{
				// Markets are looked up one at a time, so rows are appended in the order the
				// server returned them.
				var market = await this._marketsService.GetMarketAsync(order.MarketId);

				// Each market await is another point where a newer reload may have started, so the
				// generation is checked again.
				if (generation != _refreshGeneration)
				{
					return;
				}

				var item = new OrderHistoryViewModel(this._dataFormatter, LocalizationRegistry as ITraderLocalizationRegistry, market, order)
						   {
							   TicketId = order.OrderId.ToString()
						   };

				Items.Add(item);
			}
		}

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);

			RefreshFormat();
		}

		public override async void OnLoad()
		{
			base.OnLoad();

			// Runs after the base load, so the first data fetch happens each time the view loads.
			await OnRefreshOrderList();
		}

		public override void OnClose()
		{
			// Removes the same three handlers that the constructor subscribed, before the base
			// close runs.
			EventAggregator.GetEvent<ClientAccountChangedEvent>().UnsubscribeTask(OnClientAccountChanged);

			EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
			EventAggregator.GetEvent<StreamerRestartedEvent>().UnsubscribeTask(this.OnStreamerRestarted);

			base.OnClose();
		}

		private void RefreshFormat()
		{
			// Zero decimal digits, so the max-results value is shown as a whole number.
			MaxResultsFormatInfo = DataFormatter.GetNumberFormat(NumberDecimalDigits);
		}

		public string Key
		{
			get { return "ClosedOrders" + Guid.Empty; }
		}

		public void RestoreState(object state)
		{
			var listState = state as ListState;

			// A missing state, a state of another type, or a value of zero or less keeps the
			// current MaxResults; no upper bound is checked here.
			if (listState != null && listState.MaxResults > 0)
			{
				MaxResults = listState.MaxResults;
			}
		}

		public object GetCurrentState(GetStateAction action)
		{
			// The action argument is ignored, and only MaxResults is saved.
			return new ListState
				   {
					   MaxResults = MaxResults,
				   };
		}
	}
}
