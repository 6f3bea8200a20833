/*
 * Drives the default chart context menu, which offers market buy and sell, conditional and OCO
 * orders and a price alert at the clicked price. It also holds a quick list of trading systems to
 * add to the chart. The clicked price comes from Context.Value and market prices come from the
 * chart model's instrument view model. Headers and flags are therefore computed on read and
 * re-announced in OnContextChange after Init swaps the context. The quick list is filled in the
 * constructor and refilled whenever a TradingSystemQuickListChangedEvent arrives, and most actions
 * forward to commands or methods on the chart model.
 */
using System;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.UI.Business.ChartTemplates;
using Prism.Events;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.Services.Origins;
using System.Windows.Input;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    [ExportWeakEventAspect(typeof(GALVENO.UI.Behaviors.Eventing.WeakEventBridgeAspect))]
    public class DefaultContextMenuViewModel : DefaultNonFrameContextMenuViewModel
    {
        private readonly ITradingSystemCategorizer _tradingSystemCategorizer;
        private readonly SolnoTix.Services.Interfaces.ISession _session;

        #region Fields        

        /// <summary>
        /// Localization keys passed with a price to GetHeaderWithPrice to build the menu headers.
        /// </summary>
        private const string BuyKey = "InstrumentChart_PopupMenu_Buy";
        private const string SellKey = "InstrumentChart_PopupMenu_Sell";

        private const string AlertKey = "InstrumentChart_PopupMenu_NewPriceAlert";

        #endregion

        #region Public Interface

        #region Props

        /// <summary>
        /// CanTrade is the inverse of ShowNoData and feeds CanShowAlerts and CanManageOrders.
        /// </summary>
        public bool ShowNoData => ChartModel.ShowNoData;
        public bool CanTrade => !ChartModel.ShowNoData;

        #region InstrumentDataLinkPopup

        public ICommand BuyCommand { get; }

        /// <summary>
        /// Buy is headed with the offer price and sell, below, with the bid.
        /// </summary>
        public string BuyHeader => GetHeaderWithPrice(BuyKey, ChartModel.InstrumentViewModel.MarketPrice.Offer);

        public ICommand SellCommand { get; }

        public string SellHeader => GetHeaderWithPrice(SellKey, ChartModel.InstrumentViewModel.MarketPrice.Bid);

        [Kpi(KpiMetric.ContextMenu_ConditionalOrder)]
        [Analytics(EventType.TradeEvents.DealTicket, EventType.TradeEvents.DealTicketOpen)]
        public IDelegateCommand<OrderDirection> CreateConditionalOrderCommand { get; }

        [Kpi(KpiMetric.ContextMenu_OCOOrder)]
        [Analytics(EventType.TradeEvents.DealTicket, EventType.TradeEvents.DealTicketOpen)]
        public IDelegateCommand<OrderDirection> CreateOcoOrderCommand { get; }

        public bool CanShowAlerts => ChartModel.AlertCommands.CanShowAlerts && CanTrade;

        /// <summary>
        /// True only for a non-cash-equities account, with chart data present and a market that is
        /// not knockout.
        /// </summary>
        public bool CanManageOrders => !_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount) &&  CanTrade && !IsKnockoutMarket;

        /// <summary>
        /// Needs a non-cash-equities account and a normal market status; IsMarketStatusNormal is
        /// false when no instrument view model is set.
        /// </summary>
        public bool CanManageMarket => !_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount) && IsMarketStatusNormal;

        public bool IsMarketStatusNormal => ChartModel.InstrumentViewModel?.IsMarketStatusNormal == true;

        public bool AmalgamatePositionsVisible
        {
            get
            {
                return ChartModel.ShowAmalgamatePositions;
            }
            set
            {
                // Writes to the chart model only on a real change, so setting the same value does
                // nothing.
                if (value != ChartModel.ShowAmalgamatePositions)
                {
                    ChartModel.ShowAmalgamatePositions = value;
                }
            }
        }
        #endregion

        #region New Alert

        public IDelegateCommand AddAlertCommand { get; }

        /// <summary>
        /// Headed with the clicked price rather than a live market price.
        /// </summary>
        public string AlertHeader => GetHeaderWithPrice(AlertKey, Context.Value);

        #endregion
        #region TradingSystemsPopup       

        [NonCheckAccess]
        public ObservableCollectionEx<MenuItemModel> TradingSystemQuickList { get; }

        [NonCheckAccess]
        public ICommand TradingSystemQuickListConfigureCommand { get; }
        [NonCheckAccess]
        public IDelegateCommand<ITradingSystemAdapter> AddSelectedTradingSystemCommand { get; }
        [Kpi(KpiMetric.ContextMenu_AddTradingSystem)]
        public ICommand AddTradingSystemCommand => ChartModel.TradingSystemsModel.AddTradingSystemCommand;
        public ICommand AttachedTradingSystemsCommand => ChartModel.TradingSystemsModel.AttachedTradingSystemsCommand;

        #endregion

        #endregion

        #endregion

        #region Constructor, distructor

        public DefaultContextMenuViewModel(
            ILocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IIndicatorCategorizer indicatorCategorizer,
            IEventAggregator eventAggregator,
            ITradingSystemCategorizer tradingSystemCategorizer,
            IChartTemplateService chartTemplateService,
            SolnoTix.Services.Interfaces.ISession session)
            : base(localizationRegistry, dataFormatter, indicatorCategorizer, eventAggregator, chartTemplateService)
        {
            if (tradingSystemCategorizer == null)
                throw new ArgumentNullException(nameof(tradingSystemCategorizer));

            _tradingSystemCategorizer = tradingSystemCategorizer;
            _session = session;

            SellCommand = new DelegateCommandEx(OnSellCommand, CanManageOrder);
            // Buy, like sell, is blocked on knockout markets.
            BuyCommand = new DelegateCommandEx(OnBuyCommand, CanManageOrder);
            
            // The check ignores the direction argument, so only the knockout test applies.
            CreateConditionalOrderCommand = new DelegateCommandEx<OrderDirection>(OnCreateConditionalOrderCommand, args => CanManageOrder())
                .WithAnalytics(new DealTicketOpenAnalytics(Origin.TradeFromChart))
                .WithKpi();

            // OCO orders are also unavailable on DMA markets and without a market.
            CreateOcoOrderCommand = new DelegateCommandEx<OrderDirection>(OnCreateOcoOrderCommand, args => ChartModel.Market?.IsDMA == false && CanManageOrder()).WithAnalytics(new DealTicketOpenAnalytics(Origin.TradeFromChart))
                .WithKpi();

            AddAlertCommand = new DelegateCommandEx(OnAddAlertCommand);
            AddSelectedTradingSystemCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnAddSelectedTradingSystemCommand);

            // Both commands passed into the quick list must exist before
            // FillTradingSystemsQuickList runs below, or the items would be built with null
            // commands.
            TradingSystemQuickListConfigureCommand = new DelegateCommandEx(OnTradingSystemQuickListConfigureCommand);
            TradingSystemQuickList = new ObservableCollectionEx<MenuItemModel>();
            AddChild(TradingSystemQuickList);

            // Subscribing needs a non-null eventAggregator. Each published change refills the
            // quick list from the categorizer.
            eventAggregator.GetEvent<TradingSystemQuickListChangedEvent>().Subscribe(OnTradingSystemQuickListChanged);
         
            FillTradingSystemsQuickList();
        }

        #endregion

        #region Overriden methods

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // These members read ChartModel or Context on every get, so bindings must be told to
            // re-read them after Init supplies new ones. The command properties are listed as
            // well.
            OnPropertyChanged(nameof(BuyHeader),
                nameof(SellHeader),
                nameof(AlertHeader),
                nameof(CanShowAlerts),
                nameof(BuyCommand),
                nameof(SellCommand),
                nameof(AddTradingSystemCommand),
                nameof(AttachedTradingSystemsCommand),
                nameof(CanTrade),
                nameof(ShowNoData),
                nameof(AmalgamatePositionsVisible),
                nameof(CanManageOrders),
                nameof(IsMarketStatusNormal),
                nameof(CanManageMarket));
        }

        #endregion

        #region Private Methods

        private void OnTradingSystemQuickListChanged(EventArgs obj)
        {
            FillTradingSystemsQuickList();
        }

        private void FillTradingSystemsQuickList()
        {
            // The items come from GetAlgorithmItems over the categorizer, with the configure and
            // add-selected commands attached.
            TradingSystemQuickList.Fill(GetAlgorithmItems(TradingSystemQuickListConfigureCommand, _tradingSystemCategorizer,
                AddSelectedTradingSystemCommand));
        }

        /// <summary>
        /// Throws InvalidCastException if the chart's trading systems model is not a
        /// TerminalTradingSystemsViewModel.
        /// </summary>
        private void OnTradingSystemQuickListConfigureCommand()
        {
            ((TerminalTradingSystemsViewModel)ChartModel.TradingSystemsModel).QuickListConfigureCommand.Execute();
        }

        private void OnAddSelectedTradingSystemCommand(ITradingSystemAdapter adapter)
        {
            ChartModel.TradingSystemsModel.AddSelectedIndicatorCommand.Execute(adapter);
        }

        private void OnAddAlertCommand()
        {
            // The clicked chart price, cast to decimal, becomes the alert's initial price,
            // together with the chart's market id.
            ChartModel.AlertCommands.AddCommand.Execute(new AlertParameters { InitialPrice = (decimal)Context.Value, MarketId = ChartModel.MarketId, Origin = Origin.TradeFromChart });
        }

        private void OnCreateOcoOrderCommand(OrderDirection direction)
        {
            // The order is placed at the clicked price in the given direction, and the conditional
            // order below works the same way.
            ChartModel.CreateOcoOrder((decimal)Context.Value, direction);
        }

        private void OnCreateConditionalOrderCommand(OrderDirection direction)
        {
            ChartModel.CreateConditionalOrder((decimal)Context.Value, direction);
        }

        private void OnSellCommand()
        {
            // Market buy and sell run through the instrument view model with the chart origin, not
            // at the clicked price.
            ChartModel.InstrumentViewModel.SellMarketCommand.Execute(Origin.TradeFromChart);
        }

        private void OnBuyCommand()
        {
            ChartModel.InstrumentViewModel.BuyMarketCommand.Execute(Origin.TradeFromChart);
        }

        private bool CanManageOrder()
        {
            // Shared by the buy, sell, conditional and OCO commands. It is true on any market not
            // flagged knockout, including when no market is set.
            return !IsKnockoutMarket;
        }

        #endregion
    }
}
