/*
 * Drives a trading instrument chart: it loads the market behind the chart's market id, requests
 * and streams bar series for that market, interval and price type, and recalculates indicators and
 * trading systems whenever the bars change. Market, interval and price-type changes run through
 * LoadMarket or BeginDataRequest, and OnBarsChanged then handles recalculation, order tracking,
 * alerts and redraw. Indicator-bound orders live in an IndicatorOrderManager, and while any exist
 * (or a strategy is started) market and interval changes are refused. Event subscriptions made in
 * the constructor are undone in OnClose. Services resolved in Initialize, notably the
 * synchronizer, must exist before market loading and label or balloon commands run.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Charts.Services.Indicators;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.PropertyDialogs;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.Selectors;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.BarData;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class InstrumentChartViewModel : InstrumentChartViewModelBase, ITerminalChartViewModel
    {
        /// <summary>
        /// Localization keys for confirmations, the running-system title suffix and the linked-mode
        /// switch labels.
        /// </summary>
        private const string RemoveOrderConfirmationKey = "IndicatorOrders_IntervalChange_OrderRemovalConfirmation";
        private const string IndicatorOrderConfirmationKey = "InstrumentChart_IndicatorOrders_Confirm";
        private const string TradingSystemRunningKey = "InstrumentChart_TradingSystemRunning";
        internal const string ConfigureQuickListKey = "Menu_ConfigureQuickList";
        internal const string SwitchOnKey = "SwitchControl_On";
        internal const string SwitchOffKey = "SwitchControl_Off";
        private IXTransformationService _xTransformationService;
        private IAlertEvaluatorService _alertEvaluatorService;
        private ExternalObjectSynchronizer _synchronizer;
        private readonly ITradingService _tradingService;
        private readonly IIndicatorCategorizer _indicatorCategorizer;
        private readonly ISession _session;
        private readonly IInstrumentService _instrumentService;
        private readonly IAlertService _alertService;
        private readonly TradingSystemOrderTracker _orderTracker;
        private readonly IPerformanceService _performanceService;
        private readonly IPortfolioService _portfolioService;
        private readonly IPriceProvider _priceProvider;
        private readonly IChartWindowHistoryService _chartWindowHistoryService;
        private readonly IMarketsService _marketsService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDataSeriesService _dataSeriesService;
        private readonly IPropertyRegistry _propertyRegistry;
        /// <summary>
        /// Chart action being timed by the performance service; UpdatePerformanceCounters starts it
        /// when the chart turns busy and stops and clears it when busy ends.
        /// </summary>
        private ChartEventActions? _currentChartAction;
        /// <summary>
        /// Streamed update that produced the current Bars; OnBarsChanged reads it to pick
        /// incremental over full recalculation and then resets it to null.
        /// </summary>
        private SeriesUpdatedEventArgs _seriesUpdatedEventArgs;
        /// <summary>
        /// Last concatenated snapshot of market, interval, chart type and options;
        /// UpdateChartOptions compares against it to detect a user customization.
        /// </summary>
        private string _chartOptions;
        private MarketSelector _marketSelector;
        private bool _linkedMode;
        private bool _showAmalgamatePositions;
        private IInstrumentViewModel _instrumentViewModel;
        private readonly IndicatorOrderManager _indicatorOrderManager;

        public IIndicatorOrderManager IndicatorOrderManager
        {
            get
            {
                return _indicatorOrderManager;
            }
        }

        public ObservableCollectionEx<MenuItemModel> IndicatorsItems { get; }

        /// <summary>
        /// True when the server does not allow mini search in the chart; the constructor uses this
        /// to pick between the watchlist-based and the all-markets selector.
        /// </summary>
        public bool IsInstrumentListVisible
        {
            get
            {
                return !_session.ServerSettings.AllowMiniSearchInChart;
            }
        }

        public override string Title
        {
            get
            {
                // A running strategy is marked by appending the localized running text, wrapped in
                // brackets, to the base title.
                if(GetRunningStrategy() == null)
                {
                    return base.Title;
                }

                return string.Concat(base.Title, StringUtility.WrapWithBrackets(GetString(TradingSystemRunningKey, false)));
            }
        }

        public string MarketLabel
        {
            get
            {
                return Market?.Name;
            }
        }

        protected override PriceType DefaultPriceType
        {
            get
            {
                return _session.ServerSettings.ChartDefaultPrice;
            }
        }

        public IAlertCommands AlertCommands
        {
            get;
        }

        public MarketSelector MarketSelector
        {
            get
            {
                return _marketSelector;
            }
            private set
            {
                SetModel(ref _marketSelector, value, "MarketSelector");
            }
        }

        public bool LinkedMode
        {
            get
            {
                return _linkedMode;
            }
            set
            {
                Set(ref _linkedMode, value, "LinkedMode", "LinkedModeValue");
            }
        }

        public bool ShowAmalgamatePositions
        {
            get
            {
                return _showAmalgamatePositions;
            }
            set
            {
                // Set returns whether the value actually changed, so a redraw is only requested on
                // a real change.
                if(Set(ref _showAmalgamatePositions, value, "ShowAmalgamatePositions"))
                {
                    RequestRedraw();
                }
            }
        }

        public string LinkedModeValue
        {
            get
            {
                // Localized On/Off text for the switch; the LinkedMode setter raises a change for
                // this property too, so it refreshes whenever the mode flips.
                return GetString(_linkedMode ? SwitchOnKey : SwitchOffKey, false);
            }
        }

        public ApiMarketInformationDTO Instrument
        {
            get
            {
                // Null when Market is unset or is not an ApiMarketInformationDTO.
                return Market as ApiMarketInformationDTO;
            }
        }

        IInstrumentViewModel ITerminalChartViewModel.InstrumentViewModel
        {
            get
            {
                return _instrumentViewModel;
            }
        }

        public IInstrumentViewModel InstrumentViewModel
        {
            get
            {
                return _instrumentViewModel;
            }
            private set
            {
                Set(ref _instrumentViewModel, value, "InstrumentViewModel");
            }
        }

        public IDelegateCommand LinkedModeCommand
        {
            get;
        }

        public IDelegateCommand LinkedModeOnCommand
        {
            get;
        }

        public IDelegateCommand LinkedModeOffCommand
        {
            get;
        }

        public IDelegateCommand<InstrumentViewModel> DeleteItemCommand
        {
            get;
        }

        public IDelegateCommand<int> SelectMarketIdCommand
        {
            get;
        }

        public IDelegateCommand<object> ShowObjectCommand
        {
            get;
        }

        public IDelegateCommand CopyPriceByDateRangeCommand
        {
            get;
        }

        public IDelegateCommand CopyPriceBySelectEntireDateRangeCommand
        {
            get;
        }

        public IDelegateCommand ToggleAutoScrollCommand
        {
            get;
        }

        public IDelegateCommand ToggleQuoteCommand
        {
            get;
        }

        public IDelegateCommand<PriceType> ChangePriceTypeCommand
        {
            get;
        }

        public IDelegateCommand SeparateLabelsCommand
        {
            get;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public InstrumentChartViewModel(IAlertService alertService, IDataSeriesService dataSeriesService, IMarketsService marketsService, IPortfolioService portfolioService, IPropertyRegistry propertyRegistry, IDataFormatter dataFormatter, ISession session, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ITraderInteractionService interactionService, IPriceProvider priceProvider, ITerminalDockingService dockingService, IChartWindowHistoryService chartWindowHistoryService, IListItemFactory listItemFactory, ILogger logger, 
            ITradingService tradingService, ICommonPropertyRegistry commonProperty, ITradingSystemRunner tradingSystemRunner, IIndicatorRunner indicatorRunner, IChartTemplateService chartTemplateService, IInstrumentService instrumentService, IIndicatorInfoProvider indicatorInfoProvider, ITradingSystemInfoProvider tradingSystemInfoProvider, PrintingViewModel printingViewModel, IAlertCommands alertCommands, IIndicatorCategorizer indicatorCategorizer, IPerformanceService performanceService, IWatchlistService watchlistService, ITradingApiService tradingApiService, ITradingInfoUtilityService tradingInfoUtilityService, ITradingUtilityService tradingUtilityService) : base(dataFormatter, eventAggregator, localizationRegistry, interactionService, listItemFactory, logger, commonProperty, tradingSystemRunner, indicatorRunner, dockingService, chartTemplateService, printingViewModel, tradingInfoUtilityService, tradingUtilityService, session)
        {
            // Stores the injected services, then builds the helpers that need this chart,
            // subscribes to application events, wires the commands and fills the indicator quick
            // list.
            _marketsService = marketsService;
            _eventAggregator = eventAggregator;
            _alertService = alertService;
            _portfolioService = portfolioService;
            _priceProvider = priceProvider;
            _dataSeriesService = dataSeriesService;
            _chartWindowHistoryService = chartWindowHistoryService;
            _tradingService = tradingService;
            _instrumentService = instrumentService;
            AlertCommands = alertCommands;
            _indicatorCategorizer = indicatorCategorizer;
            _performanceService = performanceService;
            _propertyRegistry = propertyRegistry;
            _session = session;
            // Both helpers receive this chart as their owner; the order tracker is driven from
            // OnBarsChanged when a new bar opens.
            _indicatorOrderManager = new IndicatorOrderManager(session, priceProvider, tradingApiService, interactionService, propertyRegistry, localizationRegistry, eventAggregator, this);
            _orderTracker = new TradingSystemOrderTracker(_priceProvider, base.InteractionService, _propertyRegistry, tradingApiService, base.TradingSystemRunner, this);
            // The delete confirmation hook asks for a confirmation key only when the indicator has
            // associated orders.
            base.IndicatorsModel = new TerminalIndicatorsViewModel(base.InteractionService, localizationRegistry, this, eventAggregator, indicatorInfoProvider, performanceService)
            {
                GetDeleteConfirmationKey = new Func<IIndicatorAdapter, string>(GetIndicatorDeleteConfirmationKey)
            };
            // These eight subscriptions must mirror the Unsubscribe calls in OnClose; Prism
            // matches handlers by delegate equality, so creating a fresh delegate for the same
            // method still removes the original subscription.
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(new Action<EventArgs>(OnGlobalSettingsChanged), ThreadOption.UIThread);
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Subscribe(new Action<Message>(OnTradingActivityChanged));
            _eventAggregator.GetEvent<SeriesUpdatedEvent>().Subscribe(new Action<SeriesUpdatedEventArgs>(OnSeriesChangedEvent), ThreadOption.UIThread);
            _eventAggregator.GetEvent<BeforeTradingAccountChangingEvent>().Subscribe(new Action<BeforeSessionChangingEventArgs>(OnBeforeTradingAccountChanging));
            _eventAggregator.GetEvent<BeforeLogoutEvent>().Subscribe(new Action<BeforeSessionChangingEventArgs>(OnBeforeLogout));
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(new Action<EventArgs>(OnClientAccountChanged));
            _eventAggregator.GetEvent<SolnoTix.Charts.Services.Indicators.Implementations.IndicatorQuickListChangedEvent>().Subscribe(new Action<EventArgs>(OnIndicatorQuickListChangedEvent), ThreadOption.UIThread);
            _eventAggregator.GetEvent<SelectedMarkerChangedEvent>().Subscribe(new Action<SelectedMarkerChangedEventArgs>(OnSelectedMarkerChangedEvent));
            SelectMarketIdCommand = new DelegateCommandEx<int>(new Action<int>(OnSelectMarketIdCommand));
            // Toggles the quote panel in the template, then refreshes the options snapshot so the
            // change can be reported as a customization.
            ToggleQuoteCommand = new DelegateCommandEx(() => base.Template.AppearanceTemplates.ShowHide.ShowQuotesPanel = !base.Template.AppearanceTemplates.ShowHide.ShowQuotesPanel).DoAfter(new Action(UpdateChartOptions));
            LinkedModeCommand = new DelegateCommandEx(new Action(OnLinkedModeCommand));
            LinkedModeOnCommand = new DelegateCommandEx(new Action(OnLinkedModeOnCommand));
            LinkedModeOffCommand = new DelegateCommandEx(new Action(OnLinkedModeOffCommand));
            ToggleAutoScrollCommand = new DelegateCommandEx(() => base.IsAutoScroll = !base.IsAutoScroll);
            CopyPriceByDateRangeCommand = new DelegateCommandEx(new Action(OnCopyPriceByDateRangeCommand), new Func<bool>(CanCopyPricesCommand));
            CopyPriceBySelectEntireDateRangeCommand = new DelegateCommandEx(new Action(OnCopyPriceBySelectEntireDateRangeCommand), new Func<bool>(CanCopyPricesCommand));
            ShowObjectCommand = new DelegateCommandEx<object>(new Action<object>(OnShowObjectCommand));
            SeparateLabelsCommand = new DelegateCommandEx(new Action(OnSeparateLabelsCommand));
            // Each base chart command gets UpdateChartOptions chained after it, so every interval,
            // chart type, handler or visibility change is compared against the previous snapshot.
            base.ChangeIntervalCommand.DoAfter(new Action(UpdateChartOptions));
            base.ChangeChartTypeCommand.DoAfter(new Action(UpdateChartOptions));
            base.ChangeHandlerCommand.DoAfter(new Action(UpdateChartOptions));
            base.ChangeVisibilityCommand.DoAfter(new Action(UpdateChartOptions));
            base.TradingSystemsModel = new TerminalTradingSystemsViewModel(interactionService, this, localizationRegistry, dockingService, _propertyRegistry, _session, tradingSystemInfoProvider, _eventAggregator);
            ChangePriceTypeCommand = new DelegateCommandEx<PriceType>(new Action<PriceType>(OnChangePriceTypeExecuted));
            // When mini search in the chart is allowed, markets come from the watchlist selector;
            // otherwise every market is offered.
            if(!IsInstrumentListVisible)
            {
                MarketSelector = new WatchlistMarketSelector(_marketsService, _eventAggregator, localizationRegistry, logger, watchlistService);
            }
            else
            {
                MarketSelector = new AllMarketSelector(_marketsService);
            }

            DeleteItemCommand = new DelegateCommandEx<InstrumentViewModel>(new Action<InstrumentViewModel>(OnCloseQuotePanel)).DoAfter(new Action(UpdateChartOptions));
            // Filled last because SetIndicatorQuickListItems casts IndicatorsModel to
            // TerminalIndicatorsViewModel, which is assigned above.
            IndicatorsItems = new ObservableCollectionEx<MenuItemModel>();
            this.AddChild(IndicatorsItems);
            SetIndicatorQuickListItems();
        }

        public void CreateOcoOrder(decimal? triggerPrice, OrderDirection direction)
        {
            // A missing amount is sent as 0; a Buy direction maps to the true flag.
            _tradingService.CreateOcoOrder(base.MarketId, direction == OrderDirection.Buy, InstrumentViewModel.Amount ?? 0, triggerPrice);
        }

        public void CreateConditionalOrder(decimal? initialPrice, OrderDirection direction)
        {
            _tradingService.CreateEntryOrder(base.MarketId, direction == OrderDirection.Buy, InstrumentViewModel.Amount ?? 0, initialPrice);
        }

        /// <summary>
        /// async void: exceptions from filling the market lists are caught here and logged as
        /// warnings, since no caller can observe them.
        /// </summary>
        public override async void OnLoad()
        {
            base.OnLoad();
            Log("loading");
            // Marks this load as the timed action; if the chart is already busy the counter starts
            // immediately.
            _currentChartAction = new ChartEventActions?(ChartEventActions.DataLoad);
            UpdatePerformanceCounters();
            try
            {
                await MarketSelector.FillLists();
            }
            catch(Exception exception)
            {
                base.Logger.Warning(exception);
            }

            Trace("loaded");
        }

        protected override void OnSelectedIntervalChanged(IntervalInfo previous, IntervalInfo current)
        {
            base.OnSelectedIntervalChanged(previous, current);
            // Recorded after the base handler so that the next busy period is timed as an interval
            // change.
            _currentChartAction = new ChartEventActions?(ChartEventActions.ChangeInterval);
        }

        public override void OnClose()
        {
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(new Action<EventArgs>(OnGlobalSettingsChanged));
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Unsubscribe(new Action<Message>(OnTradingActivityChanged));
            _eventAggregator.GetEvent<SeriesUpdatedEvent>().Unsubscribe(new Action<SeriesUpdatedEventArgs>(OnSeriesChangedEvent));
            _eventAggregator.GetEvent<BeforeTradingAccountChangingEvent>().Unsubscribe(new Action<BeforeSessionChangingEventArgs>(OnBeforeTradingAccountChanging));
            _eventAggregator.GetEvent<BeforeLogoutEvent>().Unsubscribe(new Action<BeforeSessionChangingEventArgs>(OnBeforeLogout));
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(new Action<EventArgs>(OnClientAccountChanged));
            _eventAggregator.GetEvent<SolnoTix.Charts.Services.Indicators.Implementations.IndicatorQuickListChangedEvent>().Unsubscribe(new Action<EventArgs>(OnIndicatorQuickListChangedEvent));
            _eventAggregator.GetEvent<SelectedMarkerChangedEvent>().Unsubscribe(new Action<SelectedMarkerChangedEventArgs>(OnSelectedMarkerChangedEvent));
            // Series unsubscription is only needed when a market was loaded; it runs on a
            // thread-pool thread, so OnClose does not wait for it.
            if(Market != null)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(UnsubscribeDataSeries));
            }

            _synchronizer?.Unsubscribe();
            _synchronizer = null;
            // Releases this chart's subscription on the shared instrument model before dropping
            // the reference.
            InstrumentViewModel?.Unsubscribe(this);
            InstrumentViewModel = null;
            base.OnClose();
        }

        public override ChartState GetCurrentState(GetStateAction action)
        {
            // Adds this chart's own settings to the base state; OnStateChanged reads linked mode,
            // amalgamated positions and indicator orders back from the same state.
            ChartState currentState = base.GetCurrentState(action);
            currentState.IndicatorOrders = _indicatorOrderManager.GetState();
            currentState.PriceType = new PriceType?(base.SelectedPriceType);
            currentState.LinkedMode = LinkedMode;
            currentState.ShowAmalgamatePositions = ShowAmalgamatePositions;
            return currentState;
        }

        public override bool? ShowProperties(IChartObject chartObject)
        {
            PropertyDialogVisitor propertyDialogVisitor = new PropertyDialogVisitor(base.InteractionService, this);
            chartObject.Accept(propertyDialogVisitor);
            // Null or false DialogResult both skip the redraw; only a confirmed dialog repaints
            // the chart.
            if(propertyDialogVisitor.DialogResult.GetValueOrDefault())
            {
                RequestRedraw();
            }

            return propertyDialogVisitor.DialogResult;
        }

        public override void Initialize(IChartBootstrapper bootstrapper, IServiceLocator serviceLocator)
        {
            base.Initialize(bootstrapper, serviceLocator);
            // Services are resolved here rather than in the constructor because the service
            // locator comes from the base Initialize; the synchronizer used by LoadMarket and the
            // label commands is created only here.
            _indicatorOrderManager.TradeTextBuilder = base.ServiceLocator.Resolve<ITradeTextBuilder>();
            _alertEvaluatorService = new AlertEvaluatorService(this, base.ServiceLocator, base.EventAggregator);
            _xTransformationService = base.ServiceLocator.Resolve<IXTransformationService>();
            base.BarService = base.ServiceLocator.Resolve<IBarService>();
            _synchronizer = new ExternalObjectSynchronizer(this, _alertService, _portfolioService, _eventAggregator, base.ServiceLocator.Resolve<ITradeObjectManipulator>(), base.ServiceLocator.Resolve<ITradingCalculationsService>());
        }

        public override void UpdateAlertPrice(int alertId, decimal value)
        {
            // Routed through the alert command so the change is tagged with the chart trading
            // origin, then the chart repaints with the new level.
            AlertCommands.ChangePriceCommand.Execute(new ChangePriceParams(alertId, value, SolnoTix.Services.Origins.Origin.TradeFromChart));
            RequestRedraw();
        }

        public override void UpdateTriggerPrice(int orderId, decimal newTriggerPrice)
        {
            _tradingService.ChangePendingOrder(orderId, newTriggerPrice);
        }

        public override void UpdateIndicatorOrderPrice(Guid orderId, decimal newValue)
        {
            _indicatorOrderManager.ChangeTriggerValue(orderId, newValue);
        }

        public override void UpdateAttachedOrderTriggerPrice(int attachedOrderId, decimal newPrice)
        {
            // Rounds to the instrument's price precision before sending; decimal Math.Round uses
            // banker's rounding, so with 4 places 1.23456 becomes 1.2346 and 1.23445 becomes
            // 1.2344. Without instrument details the price is sent unrounded.
            if(Instrument != null)
            {
                newPrice = Math.Round(newPrice, Instrument.PriceDecimalPlaces);
            }

            _tradingService.ChangeAttachedOrder(attachedOrderId, newPrice);
        }

        public override void CopyPrices(Rectangle rectangle)
        {
            // Screen X edges of the selection are converted to bar indices and passed through the
            // bar service's NormalizeIndex before export.
            int leftIndex = base.BarService.NormalizeIndex(_xTransformationService.GetIndexByScreenX(rectangle.Left));
            int rightIndex = base.BarService.NormalizeIndex(_xTransformationService.GetIndexByScreenX(rectangle.Right));
            base.ChartTypeService.DataExporter.ExportData(this, rightIndex, leftIndex);
        }

        public override bool CanChangeTemplate()
        {
            // A template change is refused while indicator orders exist, even if the base class
            // allows it.
            return (!base.CanChangeTemplate() ? false : !_indicatorOrderManager.HasOrders);
        }

        public override void MoveBalloonsToDefaultPosition()
        {
            base.MoveBalloonsToDefaultPosition();
            _synchronizer.MoveBalloonsToDefaultPosition();
        }

        public void ChangeMarket(int marketId)
        {
            base.MarketId = marketId;
        }

        protected override void OnObjectsCollectionChanged(object sender, EventArgs e)
        {
            base.OnObjectsCollectionChanged(sender, e);
            int? marketId = Market?.MarketId;
            int chartMarketId = base.MarketId;
            // Updates only when the loaded market matches the chart's market id; the HasValue test
            // keeps a null Market (whose default is 0) from matching a market id of 0.
            if(marketId.GetValueOrDefault() == chartMarketId & marketId.HasValue)
            {
                UpdateChartOptions();
            }
        }

        private void UpdateChartOptions()
        {
            // The first call only seeds the snapshot; analytics fire only when a previous snapshot
            // exists, differs from the new one, and a market is loaded.
            string previousOptions = _chartOptions;
            List<string> optionParts = new List<string>()
            {
                base.MarketId.ToString(),
                base.SelectedInterval?.Period.ToString(),
                base.SelectedChartType?.Type.ToString(),
                this.GetChartOptions()
            };
            // string.Concat treats null parts as empty, so a missing interval or chart type just
            // shortens the snapshot.
            _chartOptions = string.Concat(optionParts);
            if(previousOptions != null && previousOptions != _chartOptions && Market != null)
            {
                base.EventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(new ChartCustomizedAnalytics(this));
            }
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy transitions mark the start and end of the currently tracked chart action.
            UpdatePerformanceCounters();
        }

        protected override IModelPropertyAdapter<InstrumentChartViewModelBase> CreatePropertyAdapter()
        {
            return new ChartPropertiesAdapterViewModel(base.LocalizationRegistry, base.EventAggregator, base.ListItemFactory);
        }

        /// <summary>
        /// Market and interval changes share one guard that blocks them while strategies run or
        /// indicator orders exist.
        /// </summary>
        protected override bool CanChangeMarketId()
        {
            return CanChangeState();
        }

        protected override bool CanChangeInterval()
        {
            return CanChangeState();
        }

        protected override bool CanSelectedChartTypeChanged()
        {
            if(!base.CanSelectedChartTypeChanged())
            {
                return false;
            }

            // Chart type changes skip the indicator-order check and only require that no strategy
            // is started.
            return base.HasNoStartedStrategies();
        }

        protected override void OnChangeChartTypeCommand(ChartTypeInfo chartType)
        {
            base.OnChangeChartTypeCommand(chartType);
            // The exporter depends on the chart type, so both copy commands must re-evaluate
            // whether they can run.
            CopyPriceByDateRangeCommand.RaiseCanExecuteChanged();
            CopyPriceBySelectEntireDateRangeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Requests data only when logged in with both a market and an interval; otherwise the
        /// current bars are left untouched.
        /// </summary>
        protected override void BeginDataRequest()
        {
            if(_session.Status != SessionStatus.LoggedIn)
            {
                return;
            }

            if(Market == null || base.SelectedInterval == null)
            {
                return;
            }

            // Active series are cleared before the new bars arrive, and the tick is seeded from
            // the latest price for the state's instrument.
            base.IndicatorRunner.ClearActiveSeries();
            base.TradingSystemRunner.ClearActiveSeries();
            base.Tick = _priceProvider.GetPrice(base.State.InstrumentId);
            IDataBar[] series = _dataSeriesService.GetSeries(this);
            // An empty series is stored as null rather than an empty array.
            base.Bars = (EnumerableExtensions.IsEmpty(series) ? null : series);
        }

        protected override void OnBarsChanged()
        {
            base.OnBarsChanged();
            // Indicator orders are recalculated on every bar change, before the algorithms run.
            _indicatorOrderManager?.Recalculate();
            if(base.ChartTypeService.HasAlgorithms)
            {
                // No stored streamed update means the whole series was replaced, so everything is
                // recalculated; otherwise only the latest change is applied, with IsBarOpened
                // telling the runners whether a new bar started.
                if(_seriesUpdatedEventArgs == null)
                {
                    base.IndicatorRunner.RecalculateAll(base.Bars);
                    base.TradingSystemRunner.RecalculateAll(base.Bars);
                }
                else
                {
                    base.IndicatorRunner.Recalculate(base.Bars, _seriesUpdatedEventArgs.IsBarOpened);
                    base.TradingSystemRunner.Recalculate(base.Bars, _seriesUpdatedEventArgs.IsBarOpened);
                }
                base.TradingSystemsModel.OnAlgorithmsCalculated();
            }
            if(_seriesUpdatedEventArgs != null)
            {
                // Trading system orders and alerts are processed only when a streamed update
                // opened a new bar.
                if(_seriesUpdatedEventArgs.IsBarOpened)
                {
                    _orderTracker.ProcessOrders();
                    ProcessAlerts();
                }
                // A streamed tick becomes the chart's current tick and lets the alert evaluator
                // check price alerts.
                if(_seriesUpdatedEventArgs.Tick != null)
                {
                    base.Tick = _seriesUpdatedEventArgs.Tick;
                    _alertEvaluatorService?.OnTick();
                }
            }
            // Reset so that the next bar change without a streamed update counts as a full reload.
            _seriesUpdatedEventArgs = null;
            RequestRedraw();
        }

        private void OnSelectedMarkerChangedEvent(SelectedMarkerChangedEventArgs args)
        {
            // In linked mode the chart follows the market selected elsewhere; unlike
            // OnSelectMarketIdCommand, it does not call CanChangeMarketId itself.
            if(LinkedMode)
            {
                base.MarketId = args.MarketId;
            }
        }

        /// <summary>
        /// Applies a restored state: local flags, indicator orders, then the market load.
        /// </summary>
        protected override void OnStateChanged()
        {
            base.OnStateChanged();
            LinkedMode = base.State.LinkedMode;
            ShowAmalgamatePositions = base.State.ShowAmalgamatePositions;
            _indicatorOrderManager.RestoreState(base.State.IndicatorOrders);
            // LoadMarket is async, so the code below may run before the new Market is assigned.
            LoadMarket();
            // Analytics are published only for a known origin.
            if(base.State.Origin != SolnoTix.Services.Origins.Origin.Unknown)
            {
                base.EventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(new ChartOpenedAnalytics(this, base.State.Origin));
            }
            UpdateChartOptions();
            // Auto trading stays enabled only if it already was, the server settings allow it for
            // that system, and the current Market is not a knockout market.
            bool isKnockoutMarket = Market?.IsKnockout ?? false;
            base.TradingSystemRunner.GetAllIndicators().ForEach(delegate(ITradingSystemAdapter e)
            {
                e.AutoTradeEnabled = e.AutoTradeEnabled && _session.ServerSettings.IsAutoTradingEnabled(e) && !isKnockoutMarket;
            });
        }

        private void OnSeriesChangedEvent(SeriesUpdatedEventArgs args)
        {
            // Ignores updates for any other market, period or price type, and any update before
            // both market and interval are known.
            if(Market == null || base.SelectedInterval == null || Market.MarketId != args.MarketId || base.SelectedInterval.Period != args.PeriodType || base.SelectedPriceType != args.PriceType)
            {
                return;
            }

            // Stored before Bars is assigned, so that OnBarsChanged, which reads and clears this
            // field, handles it as a streamed update.
            _seriesUpdatedEventArgs = args;
            base.Bars = args.Series;
            // A newly opened history bar triggers a full indicator recalculation over the new
            // series.
            if(args.IsHistoryBarOpened)
            {
                base.IndicatorRunner.RecalculateAll(base.Bars);
            }
        }

        /// <summary>
        /// async void: any failure is logged as a warning. The fetched market is discarded if it is
        /// null or if MarketId changed while the request was pending, so a slow response cannot
        /// overwrite a newer selection.
        /// </summary>
        private async void LoadMarket()
        {
            try
            {
                ApiMarketInformationDTO market = await _marketsService.GetMarketAsync(base.MarketId);
                if(market != null && market.MarketId == base.MarketId)
                {
                    Market = market;
                }
                else
                {
                    return;
                }
                // Refreshes options, synchronizes alerts and portfolio objects for the new market,
                // and requests its bars; this needs the synchronizer built in Initialize.
                UpdateChartOptions();
                _synchronizer.SynchronizeAll();
                BeginDataRequest();
            }
            catch(Exception exception)
            {
                base.Logger.Warning(exception);
            }
        }

        private void OnIndicatorQuickListChangedEvent(EventArgs args)
        {
            SetIndicatorQuickListItems();
        }

        protected override void OnIndicatorChanged(IIndicatorAdapter adapter, EntityAction action)
        {
            base.OnIndicatorChanged(adapter, action);
            // Changed and removed indicators update or drop their bound orders; an added indicator
            // ends the AddIndicator performance measurement for this chart.
            switch(action)
            {
                case EntityAction.Changed:
                {
                    _indicatorOrderManager.UpdateAssociatedOrders(adapter);
                    break;
                }

                case EntityAction.Removed:
                {
                    _indicatorOrderManager.RemoveAssociatedOrders(adapter);
                    break;
                }

                case EntityAction.Added:
                {
                    _performanceService.Stop(PerformanceCounterType.Chart, ChartEventActions.AddIndicator, base.Id);
                    break;
                }
            }
            UpdateChartOptions();
        }

        protected override void OnTradingSystemChanged(ITradingSystemAdapter adapter, EntityAction action)
        {
            base.OnTradingSystemChanged(adapter, action);
            // && binds tighter than ||, so the title is refreshed on any addition, but on removal
            // only when that system had auto trading enabled.
            if(action == EntityAction.Added || action == EntityAction.Removed && adapter.AutoTradeEnabled)
            {
                OnPropertyChanged("Title");
            }
            UpdateChartOptions();
        }

        private void OnClientAccountChanged(EventArgs args)
        {
            // An account change invalidates indicator orders and stops the running strategy, then
            // reloads data and refreshes the title suffix.
            _indicatorOrderManager?.RemoveAll();
            ITradingSystemAdapter runningStrategy = GetRunningStrategy();
            if(runningStrategy != null)
            {
                runningStrategy.AutoTradeEnabled = false;
            }
            BeginDataRequest();
            OnPropertyChanged("Title");
        }

        private void OnBeforeLogout(BeforeSessionChangingEventArgs args)
        {
            ITradingSystemAdapter runningStrategy = GetRunningStrategy();
            if(runningStrategy != null)
            {
                // Reports the running strategy to the logout check as the chart title followed by
                // the strategy name in quotes.
                args.AddSystem(Title + ": \"" + runningStrategy.Name + "\"");
            }
        }

        private void OnBeforeTradingAccountChanging(BeforeSessionChangingEventArgs args)
        {
            // Reports this chart, by title, once for pending indicator orders and once for a
            // running strategy.
            if(_indicatorOrderManager != null && _indicatorOrderManager.HasOrders)
            {
                args.AddOrder(Title);
            }
            if(GetRunningStrategy() != null)
            {
                args.AddSystem(Title);
            }
        }

        private void OnChangePriceTypeExecuted(PriceType priceType)
        {
            // The setter may reject the value, so data is requested and history recorded only if
            // the new type actually took effect.
            base.SelectedPriceType = priceType;
            if(base.SelectedPriceType == priceType)
            {
                BeginDataRequest();
                AddHistoryItem();
            }
        }

        protected override void OnLocalizationChanged(EventArgs args)
        {
            base.OnLocalizationChanged(args);
            OnPropertyChanged("MarketLabel");
        }

        protected override void OnMarketIdChanged(int oldValue, int newValue)
        {
            // Recorded before the base handler so the busy period it may start is timed as a
            // market change.
            _currentChartAction = new ChartEventActions?(ChartEventActions.MarketChanged);
            base.OnMarketIdChanged(oldValue, newValue);
            LoadMarket();
        }

        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();
            // Rebuilds the quote model for the new market, refreshes its label and records it in
            // chart history.
            UpdateInstrumentModel();
            OnPropertyChanged("MarketLabel");
            AddHistoryItem();
        }

        protected override void OnChangeIntervalExecuted(IntervalInfo interval)
        {
            base.OnChangeIntervalExecuted(interval);
            // As with price type, the follow-up only runs when the interval was actually accepted.
            if(base.SelectedInterval == interval)
            {
                BeginDataRequest();
                AddHistoryItem();
            }
        }

        protected override void OnHighLowPeriodChanged()
        {
            base.OnHighLowPeriodChanged();
            AddHistoryItem();
        }

        private void OnTradingActivityChanged(Message message)
        {
            RequestRedraw();
        }

        private void OnGlobalSettingsChanged(EventArgs eventArgs)
        {
            // Global settings can change default trade amounts, so the instrument model is
            // rebuilt.
            UpdateInstrumentModel();
        }

        private void OnLinkedModeOffCommand()
        {
            SetLinkedMode(false);
        }

        private void OnLinkedModeOnCommand()
        {
            SetLinkedMode(true);
        }

        private void OnLinkedModeCommand()
        {
            SetLinkedMode(!LinkedMode);
        }

        private void SetLinkedMode(bool mode)
        {
            // No-op when unchanged; otherwise the new mode is published so other windows can
            // react. Setting LinkedMode directly, as OnStateChanged does, does not publish.
            if(LinkedMode == mode)
            {
                return;
            }
            LinkedMode = mode;
            base.EventAggregator.GetEvent<LinkModeChangedEvent>().Publish(new LinkModeChangedEventArgs(this, LinkedMode));
        }

        private void OnSelectMarketIdCommand(int marketId)
        {
            // Selecting the current market does nothing, and a blocked change returns silently
            // after any message shown by CanChangeState.
            if(base.MarketId == marketId || !CanChangeMarketId())
            {
                return;
            }
            base.MarketId = marketId;
        }

        private void OnCopyPriceBySelectEntireDateRangeCommand()
        {
            // Exports from index 0 to the last bar of the loaded series.
            base.ChartTypeService.DataExporter.ExportData(this, 0, base.Bars.Length - 1);
        }

        private bool CanCopyPricesCommand()
        {
            // The copy commands are disabled while the chart type uses the null exporter.
            return !(base.ChartTypeService.DataExporter is NullDataExporter);
        }

        private void OnCopyPriceByDateRangeCommand()
        {
            // Does not export directly; it switches the chart's event handler to range selection.
            base.EventHandler = SolnoTix.Charts.Enums.EventHandlerType.SelectionRange;
        }

        private void OnShowObjectCommand(object value)
        {
            base.InteractionService.ShowObject(value);
        }

        private void OnSeparateLabelsCommand()
        {
            _synchronizer.TradeObjectManipulator.SeparateLabels();
        }

        private void UpdatePerformanceCounters()
        {
            // Nothing is timed until an action is recorded; IsBusy true starts the counter, and
            // false stops it and clears the action so the next busy period is not timed twice.
            if(!_currentChartAction.HasValue)
            {
                return;
            }
            if(base.IsBusy)
            {
                _performanceService.Start(PerformanceCounterType.Chart, _currentChartAction.Value, base.Id);
                return;
            }
            _performanceService.Stop(PerformanceCounterType.Chart, _currentChartAction.Value, base.Id);
            _currentChartAction = null;
        }

        private void SetIndicatorQuickListItems()
        {
            // Rebuilds the menu as a configure item, a separator, then one entry per quick-list
            // indicator that adds that indicator when chosen.
            this.IndicatorsItems.Fill(Enumerable.Concat<MenuItemModel>(new MenuItemModel[] { new MenuItemModel(base.LocalizationRegistry)
    {
        NameKey = "Menu_ConfigureQuickList",
        Command = ((TerminalIndicatorsViewModel)base.IndicatorsModel).QuickListConfigureCommand,
        AutomationId = "Menu_ConfigureQuickList"
    }, MenuItemModel.CreateSeparator() }, Enumerable.Select<IIndicatorAdapter, IndicatorMenuItemModel>(Enumerable.Cast<IIndicatorAdapter>(_indicatorCategorizer.GetObjects(ItemCategory.QuickList)), (IIndicatorAdapter adapter) => new IndicatorMenuItemModel(adapter, base.IndicatorsModel))));
        }

        private void UnsubscribeDataSeries(object state)
        {
            _dataSeriesService.Unsubscribe(this);
        }

        private void ProcessAlerts()
        {
            // Trading-system alerts raised by the latest calculation; each one is published with
            // the chart's interval, market and a bar date.
            Tuple<IAlert, ITradingSystemAdapter>[] alerts = base.TradingSystemRunner.GetAlerts();
            if(alerts.Length == 0)
            {
                return;
            }

            // Reads Bars[1], so Bars must hold at least two entries whenever alerts exist.
            DateTime date = base.Bars[1].Date;
            TradingSystemAlertActivityChangedEvent @event = base.EventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>();
            
            foreach(var alert in alerts)
            {
                @event.Publish(new SolnoTix.TerminalModule.Business.Notifications.Messages.TradingSystemAlertMessage(alert.Item1,
                    alert.Item2,
                    base.SelectedInterval,
                    base.Market,
                    date));
            }
        }

        private bool CanChangeState()
        {
            // Started strategies block the change outright; existing indicator orders block it and
            // show a message naming the chart title and each order owner, quoted and comma-joined,
            // e.g. owners RSI and MACD give "RSI","MACD".
            if(!base.HasNoStartedStrategies())
            {
                return false;
            }
            if(_indicatorOrderManager.HasOrders)
            {
                string orderOwners = StringUtility.Join(Enumerable.Select<string, string>(_indicatorOrderManager.OrderOwnersList(), (string s) => StringUtility.WrapWith(s, "\"")), ",");
                base.InteractionService.ShowMessageBox(base.LocalizationRegistry.GetString("IndicatorOrders_IntervalChange_OrderRemovalConfirmation", new object[] { StringUtility.WrapWith(Title, "\""), orderOwners }), MessageBoxImage.Exclamation, MessageBoxButton.OK, null, true);
                return false;
            }
            return true;
        }

        private void UpdateInstrumentModel()
        {
            // Detaches from the previous model before replacing it; with no market the model is
            // cleared.
            InstrumentViewModel?.Unsubscribe(this);
            if(Market == null)
            {
                InstrumentViewModel = null;
                return;
            }
            // The model gets default trade amounts for the market and is seeded with the latest
            // price when one exists, before this chart subscribes to it.
            IInstrumentViewModel instrument = _instrumentService.GetModel(Instrument);
            instrument.SetDefaultAmounts(_propertyRegistry.GetDefaultTradeAmounts(Market));
            SolnoTix.Services.Queues.Mappers.DataObjects.PriceDTO price = _priceProvider.GetPrice(base.MarketId);
            if(price != null)
            {
                instrument.Update(price);
            }
            InstrumentViewModel = instrument;
            InstrumentViewModel.Subscribe(this);
        }

        private void OnCloseQuotePanel(InstrumentViewModel instrument)
        {
            base.Template.AppearanceTemplates.ShowHide.ShowQuotesPanel = false;
        }

        private void AddHistoryItem()
        {
            // Not recorded without a market; the entry holds market, interval, price type,
            // high/low period and the local creation time, and is added or updated in the history
            // service.
            if(Market == null)
            {
                return;
            }
            ChartHistoryItem chartHistoryItem = new ChartHistoryItem()
            {
                MarketId = Market.MarketId,
                MarketName = Market.Name,
                Interval = base.SelectedInterval.Interval,
                Span = base.SelectedInterval.Span,
                CreationDate = DateTime.Now,
                PriceType = base.SelectedPriceType,
                PeriodType = base.HighLowPeriod
            };
            _chartWindowHistoryService.AddOrUpdate(chartHistoryItem);
        }

        ITradingSystemAdapter ITerminalChartViewModel.GetRunningStrategy()
        {
            return GetRunningStrategy();
        }

        private string GetIndicatorDeleteConfirmationKey(IIndicatorAdapter indicatorAdapter)
        {
            // Returns null when the indicator has no orders bound to it, otherwise the
            // confirmation key.
            if(!_indicatorOrderManager.HasAssociatedOrders(indicatorAdapter.Id))
            {
                return null;
            }
            return "InstrumentChart_IndicatorOrders_Confirm";
        }

        /// <summary>
        /// Quick-list entry that adds its indicator through the indicators model and keeps the
        /// adapter so the name can follow language changes.
        /// </summary>
        private class IndicatorMenuItemModel : MenuItemModel
        {
            private readonly IIndicatorAdapter _adapter;

            public IndicatorMenuItemModel(IIndicatorAdapter adapter, IndicatorsViewModel model)
            {
                _adapter = adapter;
                base.Name = adapter.Name;
                base.Command = model.AddSelectedIndicatorCommand;
                base.CommandParameter = adapter;
                // The automation id is the indicator's type id.
                base.AutomationId = adapter.TypeId.ToString();
            }

            protected override void OnLocalizationChangedEvent(EventArgs args)
            {
                base.OnLocalizationChangedEvent(args);
                // Re-reads the adapter name after the language changes.
                base.Name = _adapter.Name;
            }
        }
    }
}
