using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IxneDor.Core;
using Prism.Events;
using SolnoTix.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts;
using IxneDor.Extensions;
using SolnoTix.Models;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.KnockoutRunner;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels.Dialogs;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Extensions;
using GALVENO.UI.Commands;
using SolnoTix;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using SolnoTix.Enums;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OrderFormViewModel : TradeDialogViewModel, IOrderFormViewModel
    {
        /// <summary>
        /// Resource keys for the order-type selector labels, resolved through GetString when the
        /// types are built and again when the language changes.
        /// </summary>
        private const string MarketKey = "OrderCreationDialog_OrderType_Market";
        private const string OcoKey = "OrderCreationDialog_OrderType_Oco";
        private const string EntryKey = "OrderCreationDialog_OrderType_Entry";

        /// <summary>
        /// Keys for the knockout open/close labels and for the closed or suspended market messages.
        /// </summary>
        private const string KnockoutCloseKey = "Knockout_Close";
        private const string KnockoutOpenKey = "Knockout_Open";
        private const string MarketClosedErrorMessageKey = "Market_Closed_TextError";
        private const string MarketSuspendedErrorMessageKey = "Market_Suspended_TextError";

        private readonly IOrderViewModelFactory _orderViewModelFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IInstrumentService _instrumentService;
        private readonly ISession _session;
        private readonly IPriceProvider _priceProvider;
        private readonly IPerformanceService _performanceService;
        /// <summary>
        /// Created once per form and sent together with the market id in both the add and delete
        /// minimum-distance events.
        /// </summary>
        private readonly Guid _orderGuid;
        /// <summary>
        /// Last settings given to Initialize or received by OrderFormSettingsChangingEvent; handed
        /// to the factory and replayed to settings-dependent children.
        /// </summary>
        private OrderFormSettings _settings;
        /// <summary>
        /// Order type and origin are kept so Initialize can be rerun with them when the form
        /// switches market.
        /// </summary>
        private OrderFormType _selectedOrderType;
        private Origin _origin;
        private string _orderId;
        private IOrderViewModelBase _orderModel;
        private bool _canChangeOrderType;
        private bool _isBuy;
        private decimal? _amount;
        private decimal? _triggerPrice;
        private PriceDTO _quote;
        private MarketStatusSummary _marketStatus;
        private Profile[] _profiles;
        private Profile _selectedProfile;
        private bool _linkedMode;
        private KnockoutPriceViewModel _closeKnockoutPrice;
        private KnockoutPriceViewModel _openKnockoutPrice;
        private KnockoutLevelViewModel _knockoutLevel;
        private MarketHeaderModel _marketHeaderModel;
        private KnockoutDealMarketHeaderModel _knockoutDealMarketHeaderModel;
        private KnockoutMarketHeaderModel _knockoutAmendMarketHeaderModel;
        private bool _isOpenBoxColored;
        private bool _isAmendKnockout;
        private bool _isMarketHeaderVisible;

        /// <summary>
        /// Replaced on each Initialize; the form subscribes to it there and unsubscribes before
        /// switching market and in OnClose.
        /// </summary>
        public IInstrumentViewModel Instrument { get; private set; }
        /// <summary>
        /// Reads through Instrument, so it is usable only after Initialize has loaded the
        /// instrument.
        /// </summary>
        public ApiMarketInformationDTO Market
        {
            get
            {
                return Instrument.Market;
            }
        }

        public string OrderId
        {
            get
            {
                return _orderId;
            }
            private set
            {
                Set(ref _orderId, value);
            }
        }

        public bool IsOrderTypeVisible { get; private set; }
        public bool IsOrderIdVisible { get; private set; }

        public string MarketName { get { return Market.Name; } }

        /// <summary>
        /// Detaches handlers from the old child and removes it before storing the new one, then
        /// attaches handlers and adds the new child. Title is notified only when the reference
        /// actually changed. Profiles must already be set, which Initialize does through
        /// SetProfiles before it first builds a model.
        /// </summary>
        public IOrderViewModelBase OrderModel
        {
            get
            {
                return _orderModel;
            }
            private set
            {
                if (_orderModel != null)
                {
                    _orderModel.ValidityChanged -= OnOrderValidityChanged;
                    _orderModel.IsCollapsedChanged -= OnIsCollapsedChanged;
                    RemoveModel(_orderModel);
                }

                if (Set(ref _orderModel, value))
                {
                    OnPropertyChanged("Title");
                }

                if (_orderModel != null)
                {
                    _orderModel.ValidityChanged += OnOrderValidityChanged;
                    _orderModel.IsCollapsedChanged += OnIsCollapsedChanged;
                    AddModel(_orderModel);

                    // Each new child starts with the first profile in sorted order, so default
                    // profiles win and any earlier choice is dropped.
                    SelectedProfile = Profiles.FirstOrDefault();
                    // Replays the stored settings so the new child and its descendants receive
                    // them too.
                    OnOrderFormSettingsChangingEvent(_settings);
                }
            }
        }

        /// <summary>
        /// Follows the child's name and is empty while there is no child.
        /// </summary>
        public override string Title
        {
            get
            {
                if (_orderModel != null)
                {
                    return _orderModel.Name;
                }

                return string.Empty;
            }
        }

        public OrderFormType SelectedOrderType
        {
            get
            {
                return _selectedOrderType;
            }
            set
            {
                Set(ref _selectedOrderType, value, OnSelectedOrderTypeChanged);
            }
        }

        public ItemModel<OrderFormType>[] OrderTypes { get; private set; }

        public bool CanChangeOrderType
        {
            get { return _canChangeOrderType; }
            set { Set(ref _canChangeOrderType, value); }
        }

        /// <summary>
        /// Writes through to OrderModel without a null check, so it requires a child to exist;
        /// Amount below has the same requirement.
        /// </summary>
        public bool IsBuy
        {
            get
            {
                return _isBuy;
            }
            set
            {
                Set(ref _isBuy, value);
                OrderModel.IsBuy = value;
            }
        }

        public decimal? Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                Set(ref _amount, value);
                OrderModel.Amount = value;
            }
        }

        public decimal? TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                Set(ref _triggerPrice, value);
                if (OrderModel != null)
                {
                    OrderModel.TriggerPrice = value;
                }
            }
        }

        /// <summary>
        /// Quote itself raises no change notification; it pushes the price into the child and
        /// derives MarketStatus, which falls back to the default status when the quote is null.
        /// </summary>
        internal PriceDTO Quote
        {
            get
            {
                return _quote;
            }
            set
            {
                _quote = value;
                if (OrderModel != null)
                {
                    OrderModel.Quote = _quote;
                }

                MarketStatus = (Quote != null) ? Quote.StatusSummary : default(MarketStatusSummary);
            }
        }

        internal MarketStatusSummary MarketStatus
        {
            get { return _marketStatus; }
            set { Set(ref _marketStatus, value); }
        }

        /// <summary>
        /// Only Closed and Suspended count; PhoneOnly and any other status are treated as open
        /// here.
        /// </summary>
        public bool IsMarketClosedOrSuspended
        {
            get
            {
                return MarketStatus == MarketStatusSummary.Closed
                    || MarketStatus == MarketStatusSummary.Suspended;
            }
        }

        /// <summary>
        /// The warning is only for new Market or Knockout tickets; Entry and OCO orders and updates
        /// stay allowed, matching ValidateSubmitForClosedMarket.
        /// </summary>
        public bool IsMarketClosedOrSuspendedMessageVisible
        {
            get
            {
                return IsMarketClosedOrSuspended && !IsUpdateOrder
                    && (SelectedOrderType == OrderFormType.Market || SelectedOrderType == OrderFormType.Knockout);
            }
        }

        /// <summary>
        /// Returns null for every status other than Closed and Suspended.
        /// </summary>
        public string ClosedMarketErrorMessage
        {
            get
            {
                switch (MarketStatus)
                {
                    case MarketStatusSummary.Closed:
                        return GetString(MarketClosedErrorMessageKey);
                    case MarketStatusSummary.Suspended:
                        return GetString(MarketSuspendedErrorMessageKey);
                    default:
                        return null;
                }
            }
        }

        public Profile[] Profiles
        {
            get
            {
                return _profiles;
            }
            set
            {
                Set(ref _profiles, value);
            }
        }

        /// <summary>
        /// Changing the selection forwards it to the child through OnSelectedProfileChanged.
        /// </summary>
        public Profile SelectedProfile

        {
            get { return _selectedProfile; }
            set
            {
                Set(ref _selectedProfile, value, OnSelectedProfileChanged);
            }
        }

        public bool LinkedMode
        {
            get { return _linkedMode; }

            set
            {
                Set(ref _linkedMode, value);
            }
        }

        /// <summary>
        /// Shown only for trading-advisor accounts while the order-type selector is visible;
        /// SetPendingOrder and SetPosition hide that selector.
        /// </summary>
        public bool IsProfileVisible
        {
            get { return _session.IsTradingAdvisorAccount && IsOrderTypeVisible; }
        }

        /// <summary>
        /// Set by SetPosition; it hides the knockout level picker and lifts the closed-market block
        /// on submit.
        /// </summary>
        public bool IsUpdateOrder { get; set; }

        /// <summary>
        /// When the reference changes it is also handed to the amend header if one exists, so both
        /// show the same instance.
        /// </summary>
        public KnockoutPriceViewModel CloseKnockoutPrice
        {
            get { return _closeKnockoutPrice; }
            set
            {
                if (Set(ref _closeKnockoutPrice, value)
                    && KnockoutAmendMarketHeaderModel != null)
                {
                    KnockoutAmendMarketHeaderModel.CloseKnockoutPrice = value;
                }
            }
        }

        public KnockoutPriceViewModel OpenKnockoutPrice
        {
            get { return _openKnockoutPrice; }
            set
            {
                if (Set(ref _openKnockoutPrice, value)
                    && KnockoutAmendMarketHeaderModel != null)
                {
                    KnockoutAmendMarketHeaderModel.OpenKnockoutPrice = value;
                }
            }
        }

        public string KnockoutCloseValue { get; set; }
        public string KnockoutOpenValue { get; set; }

        /// <summary>
        /// False while there is no level model, as on non-knockout markets.
        /// </summary>
        public bool IsKnockoutLevelVisible
        {
            get
            {
                return KnockoutLevel?.IsKnockoutLevelVisible ?? false;
            }
        }

        /// <summary>
        /// When a child exists, the selected level is pushed into it and the open/close prices are
        /// recomputed.
        /// </summary>
        public KnockoutLevelViewModel KnockoutLevel
        {
            get { return _knockoutLevel; }
            set
            {
                Set(ref _knockoutLevel, value);
                if (OrderModel != null)
                {
                    OrderModel.KnockoutLevel = value?.SelectedKnockoutLevel;

                    UpdateKnockoutPrices();
                }
            }
        }

        public override ViewType ViewType => TerminalDialogViews.OrderForm;

        public IDelegateCommand LinkedModeCommand { get; set; }

        public MarketHeaderModel MarketHeaderModel
        {
            get { return _marketHeaderModel; }
            set { Set(ref _marketHeaderModel, value); }
        }

        public KnockoutDealMarketHeaderModel KnockoutDealMarketHeaderModel
        {
            get { return _knockoutDealMarketHeaderModel; }
            set { Set(ref _knockoutDealMarketHeaderModel, value); }
        }

        public KnockoutMarketHeaderModel KnockoutAmendMarketHeaderModel
        {
            get { return _knockoutAmendMarketHeaderModel; }
            set { Set(ref _knockoutAmendMarketHeaderModel, value); }
        }

        public bool IsOpenBoxColored
        {
            get { return _isOpenBoxColored; }
            set { Set(ref _isOpenBoxColored, value); }
        }

        public bool IsAmendKnockout
        {
            get { return _isAmendKnockout; }
            set { Set(ref _isAmendKnockout, value); }
        }

        public bool IsMarketHeaderVisible
        {
            get { return _isMarketHeaderVisible; }
            set { Set(ref _isMarketHeaderVisible, value); }
        }

        public PhoneOnlyViewModel PhoneOnlyModel { get; private set; }

        /// <summary>
        /// Makes the form non-modal and visible with a type selector, wraps SubmitCommand with KPI
        /// timing, and subscribes to the aggregator events that OnClose later unsubscribes.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public OrderFormViewModel(
            ISession session,
            ITraderLocalizationRegistry localizationRegistry,
            IPriceProvider priceProvider,
            IEventAggregator eventAggregator,
            ITradingAdvisorService tradingAdvisorService,
            IInstrumentService instrumentService,
            ITerminalMessageVisitor terminalMessageVisitor,
            IPerformanceService performanceService,
            IOrderViewModelFactory orderViewModelFactory) :
            base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            IsModal = false;
            IsOrderTypeVisible = true;
            _orderGuid = Guid.NewGuid();
            _session = session;
            _eventAggregator = eventAggregator;
            _tradingAdvisorService = tradingAdvisorService;
            _instrumentService = instrumentService;
            _orderViewModelFactory = orderViewModelFactory;
            _priceProvider = priceProvider;
            _performanceService = performanceService;
            PhoneOnlyModel = new PhoneOnlyViewModel(_session, localizationRegistry, eventAggregator);

            SubmitCommand = SubmitCommand.WithKpi(SolnoTix.Services.Enums.KpiMetric.StartEnd);

            // Market-info events are delivered on the publisher's thread, not the UI thread.
            // Price, session, profile and min-distance events are marshalled to the UI thread.
            _eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ProfilesLoadedEvent>().Subscribe(OnProfilesLoaded, ThreadOption.UIThread);
            _eventAggregator.GetEvent<MarketInformationChangedEvent>().Subscribe(OnMarketMarketChanged);
            _eventAggregator.GetEvent<OrderFormSettingsChangingEvent>().Subscribe(OnOrderFormSettingsChangingEvent);
            // Subscribed with SubscribeTask because the handler is asynchronous.
            _eventAggregator.GetEvent<SelectedMarkerChangedEvent>().SubscribeTask(OnSelectedMarkerChangedEvent);
            _eventAggregator.GetEvent<KnockoutMinDistanceChangedEvent>().Subscribe(OnKnockoutMinDistanceChanged, ThreadOption.UIThread);
            LinkedModeCommand = new DelegateCommandEx(OnLinkedModeCommand);

            // Attaches the performance aspect that works with the performance service.
            With(new PerformanceDialogViewModelAspect(Logger, _performanceService));
            // Labels are set here once and refreshed in OnLocalizationChangedEvent.
            InitializeOpenCloseLabels();
        }

        /// <summary>
        /// Ignored unless linked mode is on. Otherwise it moves the form to the selected market: it
        /// drops the old market's min-distance entry and instrument subscription, then
        /// reinitializes. With an explicit side, it opens a Market ticket with the event's origin;
        /// without one, it keeps the current type and origin.
        /// </summary>
        private async Task OnSelectedMarkerChangedEvent(SelectedMarkerChangedEventArgs arg)
        {
            if (!LinkedMode)
            {
                return;
            }
            // Captured before Initialize replaces the child.
            var prevIsBuy = OrderModel.IsBuy;
            RemoveMarketFromMinDistDictionary();
            Instrument.Unsubscribe(this);
            // Stays null until Initialize assigns the new market's instrument.
            Instrument = null;
            if (arg.IsBuy.HasValue)
            {
                await Initialize(_settings, arg.MarketId, OrderFormType.Market, arg.Origin);
                IsBuy = arg.IsBuy.Value;
            }
            else
            {
                await Initialize(_settings, arg.MarketId, _selectedOrderType, _origin);
                // A knockout market forces buy; otherwise the previous side is kept. For example,
                // a previous sell on a knockout market gives true.
                IsBuy = Market.IsKnockout | prevIsBuy;
            }
            // Clearing first means a non-null incoming amount always differs from the stored value
            // when it is assigned.
            Amount = null;

            Amount = arg.Amount;
        }

        /// <summary>
        /// Stores settings, type and origin, then loads the instrument and quote before anything
        /// reads Market. Knockout markets get price and level models and a locked Market type;
        /// other markets get a plain header and lose any earlier level model. Profiles are loaded
        /// before the child is built, and levels and prices are filled after it.
        /// </summary>
        public async Task Initialize(OrderFormSettings settings, int marketId, OrderFormType type, Origin origin, bool isAmend = false)
        {
            _settings = settings;
            _selectedOrderType = type;
            _origin = origin;
            // Reset for each market; SetPosition clears it for knockout amendments.
            IsOpenBoxColored = true;

            Instrument = await _instrumentService.GetModelAsync(marketId);
            Instrument.PriceTolerance = _instrumentService.GetPriceTolerance(marketId);
            Instrument.Subscribe(this);
            // Order types depend on Market.IsDMA, so they are built only after the instrument has
            // loaded.
            InitializeOrderTypes();

            Quote = _priceProvider.GetPrice(marketId);

            // A null quote leaves the market not phone-only.
            PhoneOnlyModel.IsPhoneOnlyMarket = Quote?.StatusSummary == MarketStatusSummary.PhoneOnly;
            if (PhoneOnlyModel.IsPhoneOnlyMarket)
            {
                PhoneOnlyModel.Initialize();
            }

            if (Market != null)
            {
                // Knockout markets cannot change order type and hide the regular header in favour
                // of the knockout deal header.
                CanChangeOrderType = !Market.IsKnockout;
                IsMarketHeaderVisible = !Market.IsKnockout;
                if (Market.IsKnockout)
                {
                    OpenKnockoutPrice = new KnockoutPriceViewModel(Market);
                    CloseKnockoutPrice = new KnockoutPriceViewModel(Market);

                    // Amend tickets do not register; OnClose likewise skips removal when the child
                    // is an update order.
                    if (!isAmend)
                    {
                        AddMarketToMinDistDictionary();
                    }

                    // This value is what the selector shows; OnSelectedOrderTypeChanged always
                    // builds a Knockout child on knockout markets.
                    SelectedOrderType = OrderFormType.Market;
                    // Both switch commands go to the paired market; the up switch is enabled only
                    // on a down market and the down switch only on an up market.
                    KnockoutDealMarketHeaderModel = new KnockoutDealMarketHeaderModel
                    {
                        Name = Market.Name,
                        MarketPrice = Instrument.MarketPrice,
                        ShowInfoCommand = Instrument.ShowInfoCommand,
                        IsUpMarket = Market.KnockoutInfo.IsUp(),
                        SwitchToUpMarketCommand = new AsyncCommand(async () => await OnSwitchToKoMarketAsync(Market.KnockoutInfo.PairedMarketId), () => !Market.KnockoutInfo.IsUp()),
                        SwitchToDownMarketCommand = new AsyncCommand(async () => await OnSwitchToKoMarketAsync(Market.KnockoutInfo.PairedMarketId), () => Market.KnockoutInfo.IsUp())

                    };
                    KnockoutLevel = new KnockoutLevelViewModel(LocalizationRegistry, _eventAggregator, Market);
                    // A level change recomputes the prices and revalidates submit through
                    // OnKnockoutLevelChanged.
                    KnockoutLevel.AmountChanged += OnKnockoutLevelChanged;
                    // The picker is hidden for update orders.
                    KnockoutLevel.IsKnockoutLevelVisible = Market.IsKnockout && !IsUpdateOrder;
                }
                else
                {
                    MarketHeaderModel = new MarketHeaderModel
                    {
                        Name = Market.Name,
                        MarketPrice = Instrument.MarketPrice,
                        ShowInfoCommand = Instrument.ShowInfoCommand,
                    };

                    // Moving from a knockout market to a regular one unhooks and clears the old
                    // level model.
                    if (KnockoutLevel != null)
                    {
                        KnockoutLevel.AmountChanged -= OnKnockoutLevelChanged;
                        KnockoutLevel = null;
                    }
                }
            }

            // Filters profiles by this market's product type before the child is built, so the
            // OrderModel setter has a list to choose from.
            SetProfiles(_tradingAdvisorService.GetProfiles());
            // Called directly so a child is built even when no type assignment above ran it.
            OnSelectedOrderTypeChanged();
            // Levels need the child's quote and trigger price, so they are filled after the child
            // exists.
            InitializeKnockoutLevels();

            // Defaults to the first offered level.
            if (KnockoutLevel?.KnockoutLevels?.Length > 0)
            {
                KnockoutLevel.SelectedKnockoutLevel = KnockoutLevel.KnockoutLevels[0].Value;
            }
            UpdateKnockoutPrices();

            OnPropertyChanged("Market", "Instrument", "SelectedOrderType", "OpenKnockoutPrice", "CloseKnockoutPrice", "IsKnockoutLevelVisible");
        }

        /// <summary>
        /// Switches to editing a pending order after Initialize. It hides the selector and shows
        /// the ticket id. Setting the type may first build a fresh child through
        /// OnSelectedOrderTypeChanged; the factory's pending-order model then replaces it.
        /// </summary>
        public void SetPendingOrder(PendingOrder order, int? attachedOrderId, decimal? attachedOrderPrice)
        {
            IsOrderTypeVisible = false;
            IsOrderIdVisible = true;
            OrderId = order.TicketId;
            SelectedOrderType = order.IsOcoOrder ? OrderFormType.Oco : OrderFormType.Entry;
            OrderModel = _orderViewModelFactory.CreatePendingOrder(
                order, attachedOrderId, attachedOrderPrice, Market, Quote, _settings);
        }

        /// <summary>
        /// Switches to amending an open position after Initialize. For NFA-enabled clients the
        /// order id is neither shown nor set. On a knockout position with a level, the form is
        /// marked as an amend ticket, the level is fixed from the position, and an attached order
        /// price is converted with Calculator before the child is built.
        /// </summary>
        public void SetPosition(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice, bool isAmalgamated)
        {
            IsUpdateOrder = true;
            IsOrderTypeVisible = false;
            IsOrderIdVisible = !_session.ActiveClientAccount.IsNfaEnabledClient;
            decimal? price = attachedOrderPrice;

            if (Market.IsKnockout)
            {
                if (position.KnockoutLevel != null)
                {
                    IsOpenBoxColored = false;
                    IsAmendKnockout = true;
                    decimal level = position.KnockoutLevel.Value;

                    if (attachedOrderPrice != null)
                    {
                        // The attached order price is converted into a knockout price for the
                        // position's level.
                        price = Calculator.ComputeKnockoutPrice(Market, level, attachedOrderPrice.Value);
                    }

                    KnockoutLevel.IsKnockoutAmendTicket = true;
                    KnockoutLevel.SelectedKnockoutLevel = level;

                    // The header takes the current open/close price models and labels; later
                    // price-model changes reach it through the CloseKnockoutPrice and
                    // OpenKnockoutPrice setters.
                    KnockoutAmendMarketHeaderModel = new KnockoutMarketHeaderModel
                    {
                        Name = Market.GetMarketNameWithKnockoutLevel(level),
                        ShowInfoCommand = Instrument.ShowInfoCommand,
                        IsOpenBoxColored = IsOpenBoxColored,
                        OpenKnockoutPrice = OpenKnockoutPrice,
                        KnockoutOpenValue = KnockoutOpenValue,
                        CloseKnockoutPrice = CloseKnockoutPrice,
                        KnockoutCloseValue = KnockoutCloseValue
                    };

                    // IsUpdateOrder is already true here, so this always hides the picker.
                    KnockoutLevel.IsKnockoutLevelVisible = Market.IsKnockout && !IsUpdateOrder;
                }
            }

            if (!_session.ActiveClientAccount.IsNfaEnabledClient)
            {
                OrderId = position.TicketId;
            }

            CanChangeOrderType = !Market.IsKnockout;
            // Receives the converted price for knockout positions and the attached price
            // otherwise.
            OrderModel = _orderViewModelFactory.CreatePosition(position, attachedOrderId, price, isAmalgamated,
                Market, Quote, _settings);
            // The level is pushed after creation because the factory call does not take it.
            OrderModel.KnockoutLevel = KnockoutLevel?.SelectedKnockoutLevel;
            OrderModel.IsUpdateOrder = true;
            UpdateKnockoutPrices();
        }

        /// <summary>
        /// Flips linked mode and announces the new state with this form as the source.
        /// </summary>
        private void OnLinkedModeCommand()
        {
            LinkedMode = !LinkedMode;
            EventAggregator.GetEvent<LinkModeChangedEvent>()
                .Publish(new LinkModeChangedEventArgs(this, LinkedMode));
        }

        /// <summary>
        /// Switches to the paired knockout market, keeping type, origin and amount. A null amount
        /// is read as 0, so the new ticket then shows 0.
        /// </summary>
        private async Task OnSwitchToKoMarketAsync(int marketId)
        {
            // The old market's entry and subscription are dropped before Initialize replaces
            // Instrument.
            RemoveMarketFromMinDistDictionary();
            Instrument.Unsubscribe(this);
            var currentAmount = OrderModel.Amount.GetValueOrDefault();

            await Initialize(_settings, marketId, _selectedOrderType, _origin);

            Amount = currentAmount;
        }

        /// <summary>
        /// Unhooks the level model, removes the min-distance entry for new tickets, drops every
        /// aggregator subscription, then clears the child, which detaches its handlers, and
        /// releases the instrument. It reads OrderModel and Market, so both must still be set.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();

            if (KnockoutLevel != null)
            {
                KnockoutLevel.AmountChanged -= OnKnockoutLevelChanged;
            }

            if (!OrderModel.IsUpdateOrder)
            {
                RemoveMarketFromMinDistDictionary();
            }
            
            _eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Unsubscribe(OnPricesChanged);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionChanged);
            _eventAggregator.GetEvent<ProfilesLoadedEvent>().Unsubscribe(OnProfilesLoaded);
            _eventAggregator.GetEvent<MarketInformationChangedEvent>().Unsubscribe(OnMarketMarketChanged);
            _eventAggregator.GetEvent<OrderFormSettingsChangingEvent>().Unsubscribe(OnOrderFormSettingsChangingEvent);
            _eventAggregator.GetEvent<SelectedMarkerChangedEvent>().UnsubscribeTask(OnSelectedMarkerChangedEvent);
            _eventAggregator.GetEvent<KnockoutMinDistanceChangedEvent>().Unsubscribe(OnKnockoutMinDistanceChanged);

            OrderModel = null;
            Instrument.Unsubscribe(this);
        }

        /// <summary>
        /// Submit is blocked while the margin calculator shows its add-funds prompt, while a new
        /// Market or Knockout ticket faces a closed or suspended market, when the child is missing
        /// or invalid, when trading is not allowed for the product type, or when a knockout level
        /// is not valid.
        /// </summary>
        protected override bool CanSubmitCommand()
        {
            bool isAvailableToBuy = false;
            if (OrderModel is MarketOrderViewModel || OrderModel is KnockoutOrderViewModel)
            {
                // Only a MarketOrderViewModel instance contributes here; the as-cast yields null
                // for any other type and the result falls back to false.
                isAvailableToBuy = (OrderModel as MarketOrderViewModel)?.MarginCalculator.AddFundsVisible ?? false;
            }

            var isMarketOpen = ValidateSubmitForClosedMarket();

            // Non-knockout markets always pass; knockout markets need a valid level selection.
            bool isKoLevelSelected = !Market.IsKnockout || KnockoutLevel.IsKnockoutLevelValid();
            return !isAvailableToBuy && isMarketOpen && base.CanSubmitCommand()
                && OrderModel != null && OrderModel.IsValid && _tradingAdvisorService.CanTrade(Market?.ProductType) && isKoLevelSelected;
        }

        /// <summary>
        /// Open markets and updates pass; on a closed or suspended market a new ticket passes only
        /// for types other than Market and Knockout.
        /// </summary>
        private bool ValidateSubmitForClosedMarket()
        {
            if (!IsMarketClosedOrSuspended)
            {
                return true;
            }
            if (IsUpdateOrder)
            {
                return true;
            }

            return SelectedOrderType != OrderFormType.Market && SelectedOrderType != OrderFormType.Knockout;
        }

        /// <summary>
        /// Starts a KPI measurement under a new id. DMA markets submit through the DMA request,
        /// which has a red-card callback and no KPI id; others pass the id and use the
        /// OnSubmitError overloads for both error callbacks.
        /// </summary>
        protected override async Task OnSubmitCommand()
        {
            var kpiActionId = Guid.NewGuid();
            _performanceService.Start(PerformanceCounterType.TradingActions, OrderModel.TradingAction, kpiActionId);

            if (Market.IsDMA)
            {
                await OrderModel.SubmitDmaRequest(OnSubmitSuccess, OnSubmitError, OnDmaRedCard);
            }
            else
            {
                await OrderModel.SubmitRequest(kpiActionId, OnSubmitSuccess, OnSubmitError, OnSubmitError);
            }
        }

        /// <summary>
        /// Rebuilds the localized type and knockout labels and notifies every text the view shows.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            InitializeOrderTypes();
            InitializeOpenCloseLabels();
            OnPropertyChanged("Title", "OrderTypes", "SelectedOrderType",
                "KnockoutCloseValue", "KnockoutOpenValue", "ClosedMarketErrorMessage");
        }

        /// <summary>
        /// Saves preferences and closes the dialog with a positive result.
        /// </summary>
        private void OnSubmitSuccess()
        {
            SaveAmountPreferences();
            SavePriceTolerancePreferences();
            IsBusy = false;
            DialogResult = true;
        }

        /// <summary>
        /// Preferences are saved on failure as well, so the entered amount and tolerance are kept.
        /// </summary>
        protected override void OnSubmitError(ErrorDTO errorDto)
        {
            SaveAmountPreferences();
            SavePriceTolerancePreferences();
            base.OnSubmitError(errorDto);
        }

        protected override void OnSubmitError(ApiTradeOrderResponseDTO response)
        {
            SaveAmountPreferences();
            SavePriceTolerancePreferences();
            base.OnSubmitError(response);
        }

        /// <summary>
        /// A DMA red card saves preferences and shows the response's status reason as the error.
        /// </summary>
        private void OnDmaRedCard(DmaOrderResponseDTO response)
        {
            SaveAmountPreferences();
            SavePriceTolerancePreferences();

            ShowError(response.StatusReasonDescription);
        }

        /// <summary>
        /// Stores the settings and pushes them to every descendant implementing
        /// IOrderFormSettingsDepended; ToList takes a snapshot before the loop.
        /// </summary>
        private void OnOrderFormSettingsChangingEvent(OrderFormSettings settings)
        {
            _settings = settings;
            GetChildRecursive<IOrderFormSettingsDepended>().ToList().ForEach(e => e.OnOrderFormSettingsChanged(settings));
        }

        /// <summary>
        /// Reapplies filtering and selection to the reloaded profiles and re-evaluates whether
        /// submit is allowed.
        /// </summary>
        private void OnProfilesLoaded(Profile[] profiles)
        {
            SetProfiles(profiles);
            SubmitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs on the publisher's thread and reacts only when this form's market is in the changed
        /// list.
        /// </summary>
        private void OnMarketMarketChanged(int[] marketIds)
        {
            if (Market == null || !marketIds.Contains(Market.MarketId))
            {
                return;
            }

            OrderModel.OnMarketChanged();
            SubmitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Logging out closes the form with a negative result.
        /// </summary>
        private void OnSessionChanged(SessionStatusChangedEventArgs args)
        {
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// Ignores snapshots without this market. On knockout markets each new quote rebuilds the
        /// levels, selects the first level when none is chosen, and recomputes the prices.
        /// </summary>
        private void OnPricesChanged(Dictionary<int, PriceDTO> prices)
        {
            if ((prices == null) || (Market == null) || (!prices.ContainsKey(Market.MarketId)))
            {
                return;
            }

            Quote = prices[Market.MarketId];
            if (Market.IsKnockout && (KnockoutLevel != null))
            {
                InitializeKnockoutLevels();
                if (!KnockoutLevel.SelectedKnockoutLevel.HasValue && KnockoutLevel.KnockoutLevels?.Length > 0)
                {
                    KnockoutLevel.SelectedKnockoutLevel = KnockoutLevel.KnockoutLevels[0].Value;
                }
                UpdateKnockoutPrices();
            }
        }

        /// <summary>
        /// Rebuilds the level list when this market's minimum distance changes.
        /// </summary>
        private void OnKnockoutMinDistanceChanged(KnockoutMinDistanceChangedDto change)
        {
            if (Market.MarketId == change.MarketId)
            {
                InitializeKnockoutLevels();
            }
        }

        private void OnSelectedProfileChanged()
        {
            if (OrderModel != null)
            {
                OrderModel.Profile = SelectedProfile;
            }
        }

        private void OnOrderValidityChanged(object sender, EventArgs e)
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Builds a new child for the selected type, or always for Knockout on a knockout market,
        /// and copies the form's amount, profile and instrument price tolerance into it. The layout
        /// is then remeasured and the closed-market message visibility is notified.
        /// </summary>
        private void OnSelectedOrderTypeChanged()
        {
            ErrorText = string.Empty;
            var type = Instrument.Market.IsKnockout ? OrderFormType.Knockout : _selectedOrderType;
            OrderModel = _orderViewModelFactory.Create(type, Market, Quote, IsBuy, _origin, _settings, this);
            OrderModel.Amount = Amount;
            OrderModel.Profile = SelectedProfile;
            OrderModel.PriceTolerance = Instrument.PriceTolerance;
            OnInvalidateMeasure();
            OnPropertyChanged("IsMarketClosedOrSuspendedMessageVisible");
            // The returned value is not used.
            SubmitCommand.CanExecute();
        }

        private void OnIsCollapsedChanged(object sender, EventArgs e)
        {
            OnInvalidateMeasure();
        }

        /// <summary>
        /// A new level changes the open/close prices and can change validity.
        /// </summary>
        private void OnKnockoutLevelChanged(object sender, EventArgs e)
        {
            UpdateKnockoutPrices();
            OnOrderValidityChanged(sender, e);
        }

        /// <summary>
        /// Registers this form's market and Guid; RemoveMarketFromMinDistDictionary sends the same
        /// pair, so it must run while Market still points at the registered market.
        /// </summary>
        private void AddMarketToMinDistDictionary()
        {
            _eventAggregator.GetEvent<AddKnockoutMarketToMinDistDictionaryEvent>().Publish(new KnockoutMarketIdentificationDTO
            {
                MarketId = Market.MarketId,
                Guid = _orderGuid
            });
        }

        private void RemoveMarketFromMinDistDictionary()
        {
            _eventAggregator.GetEvent<DeleteKnockoutMarketFromMinDistDictionaryEvent>().Publish(new KnockoutMarketIdentificationDTO
            {
                MarketId = Market.MarketId,
                Guid = _orderGuid
            });
        }

        /// <summary>
        /// Saves only while OrderId is null: new tickets, and position amendments for NFA-enabled
        /// clients, where SetPosition leaves it unset. The instrument's amount is updated to match.
        /// </summary>
        private void SaveAmountPreferences()
        {
            
            if (OrderId == null && OrderModel != null)
            {
                _instrumentService.SaveTradeSize(Market.MarketId, OrderModel.Amount);
                // update view model
                Instrument.Amount = OrderModel.Amount;
            }
        }

        /// <summary>
        /// Tolerance is saved only for market-order children on tickets without an order id.
        /// </summary>
        private void SavePriceTolerancePreferences()
        {
            if (OrderId == null && OrderModel is MarketOrderViewModel)
            {
                _instrumentService.SavePriceTolerance(Market.MarketId, OrderModel.PriceTolerance);
            }
        }

        /// <summary>
        /// Keeps the current selection by id; with no selection, int.MinValue matches nothing.
        /// Profiles are filtered by the market's product type, or ContractForDifference when there
        /// is no market, then sorted with defaults first, then by type, then by name. If the old id
        /// is gone, the first profile is chosen, or null when the list is empty.
        /// </summary>
        private void SetProfiles(IEnumerable<Profile> profiles)
        {
            int? selectedId = SelectedProfile == null ? int.MinValue : SelectedProfile.Id;
            var productType = Market?.ProductType ?? ProductType.ContractForDifference;

            Profiles = profiles
                .Where(p => p.ProductType == productType)
                .OrderByDescending(e => e.IsDefault)
                .ThenBy(e => e.ProfileType)
                .ThenBy(e => e.Name)
                .ToArray();
            SelectedProfile =
                Profiles.FirstOrDefault(p => p.Id == selectedId) ?? Profiles.FirstOrDefault();
        }

        /// <summary>
        /// DMA markets offer Market and Entry; all other markets also offer OCO.
        /// </summary>
        private void InitializeOrderTypes()
        {
            if (Market.IsDMA)
            {
                OrderTypes = new[]
                {
                    new ItemModel<OrderFormType>(GetString(MarketKey), OrderFormType.Market),
                    new ItemModel<OrderFormType>(GetString(EntryKey), OrderFormType.Entry)
                };
            }
            else
            {
                OrderTypes = new[]
                {
                    new ItemModel<OrderFormType>(GetString(MarketKey), OrderFormType.Market),
                    new ItemModel<OrderFormType>(GetString(EntryKey), OrderFormType.Entry),
                    new ItemModel<OrderFormType>(GetString(OcoKey), OrderFormType.Oco)
                };
            }
        }

        private void InitializeOpenCloseLabels()
        {
            KnockoutOpenValue = GetString(KnockoutOpenKey);
            KnockoutCloseValue = GetString(KnockoutCloseKey);
        }

        /// <summary>
        /// Runs only on knockout markets with a selected level, and needs the child with its quote
        /// and the open/close price models created in Initialize. Bull markets price open from the
        /// offer and close from the bid; bear markets use the reverse. Any other BullBear value
        /// throws. Results go to both the child and the displayed price models.
        /// </summary>
        private void UpdateKnockoutPrices()
        {
            if (Market.IsKnockout && KnockoutLevel?.SelectedKnockoutLevel != null)
            {
                OrderModel.KnockoutLevel = KnockoutLevel.SelectedKnockoutLevel.Value;

                decimal openPrice;
                decimal closePrice;
                switch (Market.KnockoutInfo.BullBear)
                {
                    case BullBear.Bull:
                        openPrice = Calculator.ComputeKnockoutPrice(
                            Market,
                            KnockoutLevel.SelectedKnockoutLevel.Value,
                            OrderModel.Quote.Offer);
                        closePrice = Calculator.ComputeKnockoutPrice(
                            Market,
                            KnockoutLevel.SelectedKnockoutLevel.Value,
                            OrderModel.Quote.Bid);
                        break;
                    case BullBear.Bear:
                        openPrice = Calculator.ComputeKnockoutPrice(
                            Market,
                            KnockoutLevel.SelectedKnockoutLevel.Value,
                            OrderModel.Quote.Bid);
                        closePrice = Calculator.ComputeKnockoutPrice(
                            Market,
                            KnockoutLevel.SelectedKnockoutLevel.Value,
                            OrderModel.Quote.Offer);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                OrderModel.KnockoutOpenPrice = openPrice;
                OrderModel.KnockoutClosePrice = closePrice;

                OpenKnockoutPrice.Price = openPrice;
                CloseKnockoutPrice.Price = closePrice;
            }
        }

        /// <summary>
        /// Skipped for amend tickets, whose level is fixed from the position, when there is no
        /// level model, no child or child trigger price, or no knockout market. The reference price
        /// is the bid for bull markets and the offer for bear markets. The default level from
        /// Calculator seeds the list, becoming 0 when none is computed, and Calculator fills in the
        /// rest.
        /// </summary>
        private void InitializeKnockoutLevels()
        {
            if (IsAmendKnockout)
            {
                return;
            }

            if (KnockoutLevel == null)
            {
                return;
            }

            if (OrderModel == null || !OrderModel.TriggerPrice.HasValue || Market == null || !Market.IsKnockout)
            {
                return;
            }

            var levels = new List<decimal>();
            var triggerPrice = Market.KnockoutInfo.BullBear == BullBear.Bull
                ? OrderModel.Quote.Bid
                : OrderModel.Quote.Offer;

            var defaultKo = Calculator.GetKnockoutLevel(Market, triggerPrice).GetValueOrDefault();
            levels.Add(defaultKo);

            var calculatedKnockoutLevels = Calculator.FillKnockoutLevelList(levels, Market);
            // The list is replaced only when the calculated levels differ, so an unchanged list is
            // not reassigned on every price update.
            if (!KnockoutLevel.IsKnockoutLevelsEquals(calculatedKnockoutLevels))
            {
                KnockoutLevel.KnockoutLevels = calculatedKnockoutLevels.Select(
                    level =>
                        new ItemModelExtended<decimal>(
                            Market.FormatKnockoutLevel(level),
                            level,
                            KnockoutLevel.SetKnockoutLevelValueCommand))
                    .ToArray();
            }
        }
    }
}
