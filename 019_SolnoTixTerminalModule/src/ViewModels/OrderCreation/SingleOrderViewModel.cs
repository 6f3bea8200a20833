/*
 * Abstract base for single-order entry forms. It owns a QuantityViewModel for the amount and an
 * attached-orders model made by the factory, registers both as child models and detaches them in
 * OnClose. Changes to Quote and TriggerPrice are pushed into the attached orders, so stop and
 * limit distances follow the parent order. The form is valid only when the quantity is valid, a
 * quote is present and base validation passes. Subclasses supply SubmitRequest and may override
 * the direction, tolerance, amount and price hooks.
 */
using System;
using SolnoTix.Services.Queues;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Localization;
using IxneDor.Collections;
using GALVENO.UI.Interfaces;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using Prism.Events;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Services.Settings;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public abstract class SingleOrderViewModel : AnalyticsOrderViewModel, IOrderViewModelBase
    {
        #region private fields

        /// <summary>
        /// Direction items shown in OrderDirections, rebuilt on each localization change;
        /// SelectedDirection reads their names.
        /// </summary>
        private BooleanItemModel _buyDirectionModel;
        private BooleanItemModel _sellDirectionModel;
        private bool _isActive = true;
        private bool _isHedgeSelected;
        private bool _isHedgeVisible;
        private PriceDTO _quote;
        private decimal? _triggerPrice;
        private string _triggerPriceValue;
        private bool _isBuy;
        private decimal? _knockoutLevel;
        private decimal? _knockoutPrice;
        private decimal? _knockoutClosePrice;
        private bool _isUpdateOrder;
        private int? _priceTolerance;
        private string _knockoutPriceValue;

        #endregion private fields

        #region protected constants

        internal const string BuyKey = "MarketOrder_Direction_Buy";
        internal const string SellKey = "MarketOrder_Direction_Sell";

        #endregion protected constants

        #region protected properties

        protected ITradingApiService TradingApiService { get; }

        protected Business.Storage.PropertyRegistry.IPropertyRegistry PropertyRegistry { get; }

        #endregion protected properties

        #region public properties

        /// <summary>
        /// HedgeChanged is raised on every assignment, whether or not the value changed.
        /// </summary>
        public bool IsHedgeSelected
        {
            get { return _isHedgeSelected; }
            set
            {
                Set(ref _isHedgeSelected, value);
                Raise(HedgeChanged);
            }
        }

        /// <summary>
        /// Hidden by default; OnOrderFormSettingsChanged shows it only when the settings report a
        /// FIFO account.
        /// </summary>
        public virtual bool IsHedgeVisible
        {
            get { return _isHedgeVisible; }
            protected set { Set(ref _isHedgeVisible, value); }
        }

        public event EventHandler HedgeChanged;

        /// <summary>
        /// Read from the attached orders; IsCollapsedChanged is forwarded from their event.
        /// </summary>
        public bool IsCollapsed => AttachedOrders.IsCollapsed;

        public virtual string Name => string.Empty;

        public int MarketId => Market.MarketId;

        public BooleanItemModel[] OrderDirections { get; private set; }

        public QuantityViewModel QuantityModel { get; private set; }

        public PriceDTO Quote
        {
            get { return _quote; }
            set { Set(ref _quote, value, OnPriceChanged); }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { Set(ref _isActive, value); }
        }

        /// <summary>
        /// The display text is refreshed through FormattedKnockoutPrice on knockout markets, and
        /// FormatPrice or an empty string on others. TriggerPriceValue is notified only when that
        /// text changes. The setter reads Market and AttachedOrders, so it needs both to exist.
        /// </summary>
        public decimal? TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                Set(ref _triggerPrice, value, RaiseValidityChanged);
                var localTriggerPrice = Market.IsKnockout
                                            ? Market.FormattedKnockoutPrice(value)
                                            : value.HasValue
                                                ? DataFormatter.FormatPrice(value.Value, Market)
                                                : string.Empty;

                if (Set(ref _triggerPriceValue, localTriggerPrice))
                {
                    OnPropertyChanged(nameof(TriggerPriceValue));
                }

                AttachedOrders.ParentTriggerPrice = value;
                UpdatePriceForDistanceAway();
            }
        }

        public string TriggerPriceValue => _triggerPriceValue;

        public AttachedOrders.IAttachedOrdersViewModel AttachedOrders { get; }

        public bool IsBuy
        {
            get { return _isBuy; }
            set { Set(ref _isBuy, value, OnIsBuyChanged); }
        }

        /// <summary>
        /// Depends on InitializeOrderDirections having created both direction items.
        /// </summary>
        public string SelectedDirection
        {
            get { return (_isBuy ? _buyDirectionModel : _sellDirectionModel).Name; }
        }

        /// <summary>
        /// Stored in the quantity model; OnMainAmountChanged turns its amount changes into Amount
        /// notifications.
        /// </summary>
        public decimal? Amount
        {
            get { return QuantityModel.Value; }
            set { QuantityModel.Value = value; }
        }

        /// <summary>
        /// A missing quantity model or quote makes the form invalid.
        /// </summary>
        public override bool IsValid => (QuantityModel?.IsValid ?? false) && Quote != null && base.IsValid;

        public event EventHandler IsCollapsedChanged;

        public Profile Profile { get; set; }

        public decimal? KnockoutLevel
        {
            get { return _knockoutLevel; }
            set { Set(ref _knockoutLevel, value); }
        }

        /// <summary>
        /// Stores the value in _knockoutPrice and refreshes the knockout display text, notifying
        /// only when the text changes.
        /// </summary>
        public decimal? KnockoutOpenPrice
        {
            get { return _knockoutPrice; }
            set
            {
                Set(ref _knockoutPrice, value);
                if (Set(ref _knockoutPriceValue, Market.FormattedKnockoutPrice(value)))
                {
                    OnPropertyChanged(nameof(KnockoutPriceValue));
                }
            }
        }

        public decimal? KnockoutClosePrice
        {
            get { return _knockoutClosePrice; }
            set { Set(ref _knockoutClosePrice, value); }
        }

        public bool IsUpdateOrder
        {
            get { return _isUpdateOrder; }
            set { Set(ref _isUpdateOrder, value); }
        }

        public int? PriceTolerance
        {
            get { return _priceTolerance; }
            set { Set(ref _priceTolerance, value, OnPriceToleranceChanged); }
        }

        public string KnockoutPriceValue => _knockoutPriceValue;

        protected OrderFormSettings Settings { get; private set; }

        #endregion public properties

        #region constructor

        protected SingleOrderViewModel(
            ApiMarketInformationDTO market,
            ITradingApiService tradingApiService,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            OrderFormSettings orderFormSettings,
            AttachedOrders.IAttachedOrdersFactory attachedOrdersFactory,
            PriceDTO quote,
            bool isBuy)
            : base(localizationRegistry, eventAggregator, market, dataFormatter)
        {
            Settings = orderFormSettings;
            PropertyRegistry = propertyRegistry;
            TradingApiService = tradingApiService;
            // IsBuy is set before the quantity model is built, because its Max comes from
            // Market.GetMaxSize(IsBuy).
            IsBuy = isBuy;

            InitializeQuantityModel();
            // Attached orders must exist before Quote is assigned, because the price-change path
            // writes to them.
            AttachedOrders = AddModel(attachedOrdersFactory.Create(this, orderFormSettings));
            AttachedOrders.IsCollapsedChanged += OnIsCollapsedChanged;
            Quote = quote;
            InitializeOrderDirections();

            // Seeds the hedge choice from the client preference, which also raises HedgeChanged.
            IsHedgeSelected = propertyRegistry.Properties.ClientPreference.Hedge;
        }

        /// <summary>
        /// SetMarket runs first so market limits and default amounts are loaded. The default amount
        /// is set before the AmountChanged handler is attached, so it does not reach
        /// OnMainAmountChanged. Max falls back to decimal.MaxValue when the market gives no limit
        /// for the direction.
        /// </summary>
        private void InitializeQuantityModel()
        {
            QuantityModel = new QuantityViewModel(LocalizationRegistry, DataFormatter, PropertyRegistry, EventAggregator);
            QuantityModel.SetMarket(Market);
            QuantityModel.Value = Market.AmountDefaultValue;
            QuantityModel.Max = Market.GetMaxSize(IsBuy) ?? decimal.MaxValue;

            AddModel(QuantityModel);
            QuantityModel.AmountChanged += OnMainAmountChanged;
        }

        #endregion constructor

        /// <summary>
        /// Replaces the settings that subclasses read at submit time; null settings hide the hedge
        /// option.
        /// </summary>
        public void OnOrderFormSettingsChanged(OrderFormSettings settings)
        {
            Settings = settings;
            IsHedgeVisible = settings?.AccountSettingIsFifo ?? false;
        }

        public abstract Task SubmitRequest(
            Guid requestId,
            Action onSuccess,
            Action<ErrorDTO> onError,
            Action<ApiTradeOrderResponseDTO> onRedCard);

        /// <summary>
        /// Places the order on a DMA market; only the order types that DMA markets take override it.
        /// </summary>
        public virtual Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard)
        {
            // Throws unless a subclass overrides it.
            throw new NotSupportedException();
        }

        #region public methods

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void AfterModelInitialized()
        {
        }

        /// <summary>
        /// Detaches handlers and removes both child models after base cleanup.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();

            AttachedOrders.IsCollapsedChanged -= OnIsCollapsedChanged;
            RemoveModel(AttachedOrders);

            QuantityModel.AmountChanged -= OnMainAmountChanged;
            RemoveModel(QuantityModel);
        }

        #endregion public methods

        #region protected methods

        protected virtual void OnIsBuyChanged()
        {
        }

        protected virtual void OnPriceToleranceChanged()
        {
        }

        /// <summary>
        /// Forwards amount changes from the quantity model as Amount changes.
        /// </summary>
        protected virtual void OnMainAmountChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(Amount));
        }

        /// <summary>
        /// Pushes the new quote to the attached orders, refreshes their distance-away price and
        /// re-runs validation, since IsValid needs a quote.
        /// </summary>
        protected virtual void OnPriceChanged()
        {
            AttachedOrders?.OnPriceChanged(Quote);
            UpdatePriceForDistanceAway();
            RaiseValidityChanged();
        }

        /// <summary>
        /// Rebuilds the direction items with the new strings, then notifies their bindings.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            InitializeOrderDirections();
            OnPropertyChanged(nameof(OrderDirections), nameof(SelectedDirection), nameof(IsBuy));
        }

        /// <summary>
        /// Recomputes the amount limit for the current direction from the market's data.
        /// </summary>
        public virtual void OnMarketChanged()
        {
            QuantityModel.Max = Market.GetMaxSize(IsBuy) ?? decimal.MaxValue;
        }

        #endregion protected methods

        #region private methods

        /// <summary>
        /// Handler for the attached orders' collapse event. The protected overload below lets
        /// subclasses raise the same event.
        /// </summary>
        private void OnIsCollapsedChanged(object sender, EventArgs eventArgs)
        {
            Raise(IsCollapsedChanged);
        }

        protected void OnIsCollapsedChanged()
        {
            Raise(IsCollapsedChanged);
        }

        /// <summary>
        /// The distance-away price always mirrors TriggerPrice, including null.
        /// </summary>
        private void UpdatePriceForDistanceAway()
        {
            AttachedOrders.PriceForDistanceAway = TriggerPrice;
        }

        /// <summary>
        /// Creates new item instances on each call, so OrderDirections is replaced rather than
        /// updated.
        /// </summary>
        private void InitializeOrderDirections()
        {
            _buyDirectionModel = new BooleanItemModel
            {
                Value = true,
                Name = GetString(BuyKey),
            };

            _sellDirectionModel = new BooleanItemModel
            {
                Value = false,
                Name = GetString(SellKey)
            };

            OrderDirections = new[] { _buyDirectionModel, _sellDirectionModel };
        }

        #endregion private methods
    }
}
