/*
 * Shows the session's trade history as grid rows, with totals of amount and realised profit and
 * loss. A refresh clears the rows and, only while logged in, loads up to MaxResults entries for
 * SelectedAccount from the trading history service, wraps each entry in a row and recomputes the
 * totals. A refresh starts on load, on account selection, on client account change and after a
 * successful streamer restart. Localization and global settings events only re-format the existing
 * rows and totals, while server settings decide whether the commission and spread cost columns
 * show. The result limit and the chosen account are saved and restored as state, and OnClose drops
 * every subscription made in the constructor.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.CiPrism;
using GALVENO.Services.Localization;
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.GridView;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Controls;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Services.TradingHistory;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;
using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class TradeHistoryListViewModel : GridViewModel<TradeHistoryDataRow>, IStatefulAware
    {
        #region Constants

        private const int DefaultMaxResults = 100;
        /// <summary>
        /// Zero decimal places, so the result limit is formatted as a whole number.
        /// </summary>
        private const int NumberDecimalDigits = 0;

        #endregion

        #region Fields

        private readonly ITradingHistoryService _tradingHistoryService;
        private readonly ITradingCalculationsService _tradingCalculationsService;
        private readonly IDataFormatter _dataFormatter;
        private readonly IInteractionService _interactionService;
        private readonly ISession _session;
        private readonly IUrlService _urlService;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IPropertyRegistry _propertyRegistry;
        
        /// <summary>
        /// Starts at the default limit; the getter falls back to MaxResultsMinValue only when this
        /// field is null.
        /// </summary>
        private int? _maxResults = DefaultMaxResults;
        #endregion

        /// <summary>
        /// Column keys shared by the grid-state handlers; their visibility follows the two server
        /// settings flags.
        /// </summary>
        internal const string SpreadCostColumnName = "SpreadCost";
        internal const string CommissionsColumnName = "Commissions";
        #region Ctor

        public TradeHistoryListViewModel(
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ISession session,
            IDataFormatter dataFormatter,
            IInteractionService interactionService,
            IUrlService urlService,
            ITradingAdvisorService tradingAdvisorService,
            ITradingHistoryService tradingHistoryService,
            IPropertyRegistry propertyRegistry,
            ITradingCalculationsService tradingCalculationsService) : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            _interactionService = interactionService;
            _tradingHistoryService = tradingHistoryService;
            _session = session;
            _urlService = urlService;
            _tradingAdvisorService = tradingAdvisorService;
            _propertyRegistry = propertyRegistry;
            _tradingCalculationsService = tradingCalculationsService;

            // Wrapped with a performance counter under the trade history refresh action.
            RefreshPositionListCommand = new AsyncCommand(OnRefreshPositionList).WithPerformance(PerformanceCounterType.Actions, EventActions.RefreshTradeHistory);

            DetailedHistoryCommand = new DelegateCommandEx(OnDetailedHistoryCommand, CanDetailedHistoryCommand);

            Accounts = new ObservableCollectionEx<TradingAccount>();

            // Runs before the subscriptions. For trading advisor sessions it sets SelectedAccount,
            // whose setter passes a refresh callback.
            InitializeTradingAccounts();

            EventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(RefreshData, ThreadOption.UIThread);
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(RefreshData, ThreadOption.UIThread);
            EventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged, ThreadOption.UIThread);
            // The task-based subscription matches the async handler; OnClose removes it with
            // UnsubscribeTask.
            EventAggregator?.GetEvent<StreamerRestartedEvent>()?.SubscribeTask(OnStreamerRestarted, ThreadOption.UIThread);
        }

        #endregion

        #region Commands

        public IDelegateCommand DetailedHistoryCommand { get; }

        public IAsyncCommand RefreshPositionListCommand { get; }

        #endregion

        #region Properties

        public TradingAccount SelectedAccount
        {
            get { return _selectedAccount; }
            // Choosing an account reloads the history through the refresh command callback.
            set { Set(ref _selectedAccount, value, () => RefreshPositionListCommand.Execute()); }
        }

        public ObservableCollectionEx<TradingAccount> Accounts { get; }

        /// <summary>
        /// Lower and upper bounds exposed for binding of the result limit input.
        /// </summary>
        public static int MaxResultsMinValue { get { return 1; } }

        public static int MaxResultsMaxValue { get { return 1000; } }

        /// <summary>
        /// Built from the data formatter's number format, which can change with localization, so
        /// RefreshData raises a change notification for it.
        /// </summary>
        public static NumberFormatInfo MaxResultsFormatInfo { get { return DataFormatter.GetNumberFormat(NumberDecimalDigits); } }

        public int MaxResults
        {
            get { return _maxResults ?? MaxResultsMinValue; }
            set { Set(ref _maxResults, value); }
        }

        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                Set(ref _totalAmount, value);
                // Each set also re-formats the amount text, so TotalAmountValue follows
                // TotalAmount.
                TotalAmountValue = _dataFormatter.FormatAmount(value);
            }
        }

        public string TotalAmountValue
        {
            get { return _totalAmountValue; }
            set { Set(ref _totalAmountValue, value); }
        }

        public string TotalOpenTradeEquityValue
        {
            get { return _totalOpenTradeEquityValue; }
            private set { Set(ref _totalOpenTradeEquityValue, value); }
        }

        public bool IsDetailedHistoryButtonVisible => CanDetailedHistoryCommand();

        /// <summary>
        /// The advisor's master account is both the first entry in Accounts and the fallback
        /// selection.
        /// </summary>
        private TradingAccount DefaultAccount => _tradingAdvisorService.MasterTradingAccount;

        /// <summary>
        /// Without a session the cost columns stay hidden.
        /// </summary>
        private bool IsSpreadCostColumnVisible => _session?.ServerSettings.IsSpreadCostOfTradeVisible ?? false;

        private bool IsCommissionsColumnVisible => _session?.ServerSettings.IsCommissionsCostOfTradeVisible ?? false;
        #endregion

        #region Overriden methods

        protected override void OnGridStateChanged()
        {
            // Without a state there is nothing to adjust; fresh layouts get their flags in
            // SetDefaultGridState.
            if (GridState == null)
                return;

            SetColumnVisibility(GridState, CommissionsColumnName, IsCommissionsColumnVisible);
            SetColumnVisibility(GridState, SpreadCostColumnName, IsSpreadCostColumnVisible);
        }

        protected override void SetDefaultGridState(GridState state, IGridView grid)
        {
            base.SetDefaultGridState(state, grid);
            // Defaults follow the current server settings rather than any stored layout.
            state[CommissionsColumnName].IsVisible = IsCommissionsColumnVisible;
            state[SpreadCostColumnName].IsVisible = IsSpreadCostColumnVisible;
        }
        #endregion

        private TradingAccount _selectedAccount;
        private decimal _totalAmount;
        private string _totalAmountValue;
        private string _totalOpenTradeEquityValue;

        #region Methods

        private bool CanDetailedHistoryCommand() => _urlService.CanCreateUrl(UrlType.TradeHistory);

        private void OnDetailedHistoryCommand() => _interactionService.ShowUrl(_urlService.CreateUrl(UrlType.TradeHistory));

        private async Task OnStreamerRestarted(StreamerRestartedEventArgs args)
        {
            // A failed restart leaves the current rows as they are.
            if (args.Succeed)
                await OnRefreshPositionList();
        }

        private async Task OnRefreshPositionList()
        {
            // Rows are cleared before the status check, so a session that is not logged in ends
            // with an empty grid, and the totals are not recomputed in that case.
            Items.Clear();
            if (_session.Status == SessionStatus.LoggedIn)
            {
                var data = await _tradingHistoryService.GetTradingHistory(SelectedAccount, MaxResults);
                // Each history entry is wrapped in a row together with the formatter, the
                // localization registry and the calculations service.
                Items.Fill(data.Select(history => new TradeHistoryDataRow(_dataFormatter, LocalizationRegistry, _tradingCalculationsService, history)));
                RefreshTotalsValue();
            }
        }

        private void RefreshData(EventArgs obj)
        {
            // Rows keep their data and only refresh their displayed fields, so no service call is
            // made here.
            foreach (var item in Items)
            {
                item.RefreshFields();
            }
            RefreshTotalsValue();
            OnPropertyChanged(nameof(MaxResultsFormatInfo));
        }

        private void OnClientAccountChanged(EventArgs args) => RefreshPositionListCommand.Execute();

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            if (settings == null)
                return;

            // Works on the existing state or a new one. Clearing GridState first makes the final
            // assignment replace null rather than re-set the same object.
            var state = GridState ?? new GridState();
            GridState = null;

            // Uses the incoming settings, not the session's, for the two column flags.
            SetColumnVisibility(state, CommissionsColumnName, settings.IsCommissionsCostOfTradeVisible);
            SetColumnVisibility(state, SpreadCostColumnName, settings.IsSpreadCostOfTradeVisible);

            GridState = state;
        }

        private void InitializeTradingAccounts()
        {
            // Non-advisor sessions keep an empty account list, and SelectedAccount stays null
            // unless RestoreState sets the default.
            if (!_session.IsTradingAdvisorAccount)
                return;

            // Master account first, then the managed accounts.
            Accounts.Fill(_tradingAdvisorService.MasterTradingAccount.Concat(_tradingAdvisorService.GetManagedAccounts()));

            SelectedAccount = DefaultAccount;
        }

        private void RefreshTotalsValue()
        {
            // An empty list shows zero for both totals instead of summing.
            if (Items.IsEmpty())
            {
                TotalAmount = decimal.Zero;
                TotalOpenTradeEquityValue = _dataFormatter.FormatMoney(decimal.Zero);
                return;
            }

            TotalAmount = Items.Sum(e => e.Amount);
            // A null realised P&L counts as zero, so rows with 10, none and -4 give a total of 6.
            TotalOpenTradeEquityValue = _dataFormatter.FormatMoney(Items.Sum(e => e.RealisedPnl ?? decimal.Zero));
        }

        #endregion

        #region IStatefulAware

        /// <summary>
        /// Built only from constants, so every instance reports the same key.
        /// </summary>
        public string Key => $"{nameof(Business.Storage.Settings.SettingsDataType.ClosedPositions)}{Guid.Empty}";

        public void RestoreState(object state)
        {
            // Any other state object is ignored, and the current values stay.
            if (!(state is TradeHistoryState historyState))
                return;

            MaxResults = historyState.MaxResults;

            // A saved id missing from Accounts, including the empty list of non-advisor sessions,
            // falls back to the master account; setting the account starts a refresh.
            SelectedAccount = Accounts.FirstOrDefault(a => a.TradingAccountId == historyState.SelectedAccountId) ?? DefaultAccount;
        }

        public object GetCurrentState(GetStateAction action)
        {
            // When no account is selected, the state stores id 0.
            return new TradeHistoryState
            {
                MaxResults = MaxResults,
                SelectedAccountId = SelectedAccount?.TradingAccountId ?? 0
            };
        }

        #endregion

        public override string GridId => "ClosedPositionListViewModel";

        public override ICommonGridPropertyViewModel PropertyModel => _propertyRegistry.Properties.ClosedPositions;

        public override void OnClose()
        {
            // Removes each of the five subscriptions made in the constructor before the base close
            // runs.
            EventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(RefreshData);
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(RefreshData);
            EventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(OnClientAccountChanged);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
            EventAggregator.GetEvent<StreamerRestartedEvent>().UnsubscribeTask(OnStreamerRestarted);

            base.OnClose();
        }

        public override void OnLoad()
        {
            base.OnLoad();

            // Each load starts a refresh, which clears and reloads the rows.
            RefreshPositionListCommand.Execute();
        }
    }
}
