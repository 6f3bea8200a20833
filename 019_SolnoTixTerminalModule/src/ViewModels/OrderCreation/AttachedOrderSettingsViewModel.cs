/*
 * Holds the editable state of one stop or limit order attached to a parent order: trigger price,
 * distance away, trailing distance, quantity, applicability and expiry. The fields validate
 * themselves against a range from ITradingCalculationsService. Trigger price, distance away and
 * trailing distance are kept in step by private change handlers that call the abstract
 * GetTriggerPrice and GetDistanceAway methods. IsDistanceAwayMode and IsTrailing decide which of
 * them is derived from the others. Live quotes arrive through OnPriceChanged, which refreshes the
 * spread and the allowed min/max trigger prices. SetOrder loads an existing order, and
 * CreateGatewayStopLimitOrder or CreateApiStopLimitOrder turns the current state into a request
 * DTO.
 */
using System;
using System.Globalization;
using System.Windows;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Base class for Stop/Limit/Trailing stop orders attached to a parent order.
    /// </summary>
    public abstract class AttachedOrderSettingsViewModel : AmountAwareViewModel
    {
        #region property names

        /// <summary>
        /// Localization keys for the two validation messages the indexer returns: one for an empty
        /// price field and one for a price outside the allowed range.
        /// </summary>
        private const string EmptyRateErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";
        private const string IncorrectPriceErrorKey = "OrderEntry_Rate_OutOfRange";

        private readonly IDataFormatter _dataFormatter;
        private readonly bool _isEntryOrder;
        private readonly ISessionManager _sessionManager;
        private readonly ITradingCalculationsService _calculationsService;

        /// <summary>
        /// Makes sure SetDefaultValues runs only the first time a new order is enabled (see
        /// EnsureIsInitialize).
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Property names are resolved once per type from lambdas and reused in every change
        /// notification, so renaming a property updates them too.
        /// </summary>
        private static readonly string IsActivePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsActive);
        private bool _isActive;

        private static readonly string IsExpiryDateRequiredPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsExpiryDateRequired);
        private bool _isExpiryDateRequired;

        private static readonly string ExpiryDatePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.ExpiryDate);
        private DateTime? _expiryDate;

        private static readonly string SelectedApplicabilityPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.SelectedApplicability);
        private OrderApplicability _selectedApplicability;

        private static readonly string ParentAmountPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.ParentAmount);
        private decimal? _parentAmount;

        private static readonly string IsGuaranteedPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsGuaranteed);
        private bool _isGuaranteed;

        protected static readonly string IsGuaranteedEnabledPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsGuaranteedEnabled);

        private static readonly string IsTrailingPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsTrailing);
        private bool _isTrailing;

        private static readonly string IsTrailingEnabledPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsTrailingEnabled);

        private static readonly string TrailingDistanceVisibilityPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.TrailingDistanceVisibility);

        private static readonly string TrailingDistancePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.TrailingDistance);
        private decimal? _trailingDistance;

        private static readonly string NamePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.Name);


        private static readonly string IsPositionOrderPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsPositionOrder);
        private bool _isPositionOrder;

        private static readonly string IsEnabledPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsEnabled);
        private bool _isEnabled;

        /// <summary>
        /// Set by the constructor and by OnPriceChanged; GetParentTriggerPrice and the validity
        /// checks read it.
        /// </summary>
        private PriceDTO _quote;

        private static readonly string SpreadPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.Spread);
        private decimal _spread;

        private static readonly string OrderIdPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.OrderId);
        private int? _orderId;

        private static readonly string MinTriggerPricePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.MinTriggerPrice);
        private decimal? _minTriggerPrice;

        private static readonly string MinTriggerPriceValuePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.MinTriggerPriceValue);
        private string _minTriggerPriceValue;

        private static readonly string IsMinPriceVisiblePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsMinPriceVisible);
        private bool _isMinPriceVisible;

        private static readonly string MaxTriggerPricePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.MaxTriggerPrice);
        private decimal? _maxTriggerPrice;

        private static readonly string MaxTriggerPriceValuePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.MaxTriggerPriceValue);
        private string _maxTriggerPriceValue;

        private static readonly string IsMaxPriceVisiblePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsMaxPriceVisible);
        private bool _isMaxPriceVisible;

        private static readonly string IsBuyPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsBuy);
        private bool _isBuy;

        private static readonly string ParentTriggerPricePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.ParentTriggerPrice);
        private decimal? _parentTriggerPrice;

        /// <summary>
        /// Has no change notification; its setter only runs OnPriceForDistanceAwayChanged.
        /// </summary>
        private decimal? _priceForDistanceAway;

        private static readonly string IsDistanceAwayModePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.IsDistanceAwayMode);
        private bool _isDistanceAwayMode;

        protected static readonly string TriggerPricePropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.TriggerPrice);
        private decimal? _triggerPrice;

        protected static readonly string DistanceAwayPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.DistanceAway);
        private decimal? _distanceAway;

		private static readonly string QuantityModelPropertyName = PropertyName.For<AttachedOrderSettingsViewModel>(p => p.QuantityModel);
		private QuantityViewModel _quantityModel;

        #endregion

		#region View-specific properties

		public abstract Visibility TrailingDistanceVisibility { get; }

		public abstract Visibility IsGuaranteedVisibility  { get; }

		public abstract string Name { get; }

        #endregion

        #region IHasAmount members

        /// <summary>
        /// Quantity sent in the request DTOs. When enabled it is the quantity editor's value. When
        /// disabled it is null for a new order and 0 for an existing one, so GetValueOrDefault
        /// sends 0 in both cases.
        /// </summary>
        private decimal? EffectiveAmount
        {
            get
            {
                if (IsEnabled)
                    return QuantityModel.Value;

                return IsNewOrder
                    ? null
                    : new decimal?(0);
            }
        }

        /// <summary>
        /// Amount can be edited unless the server settings mark the user as MT4. Missing server
        /// settings count as editable.
        /// </summary>
        public bool IsAmountEditable
        {
            get { return _sessionManager.ServerSettings == null || !_sessionManager.ServerSettings.IsMT4User; }
        }

	    #endregion

        #region Public properties


        public bool IsActive
        {
            get { return _isActive; }
            set { Set(ref _isActive, value, IsActivePropertyName); }
        }

        /// <summary>
        /// Filled once by the constructor with the three choices built in GetApplicabilities.
        /// </summary>
        public ItemModel<OrderApplicability>[] Applicabilities { get; private set; }

        public bool IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate, value, ExpiryDatePropertyName); }
        }

        public OrderApplicability SelectedApplicability
        {
            get { return _selectedApplicability; }
            set
            {
                Set(ref _selectedApplicability, value, SelectedApplicabilityPropertyName);
                // An expiry date is required only for GoodTillDate. ExpiryDate is re-notified so
                // its binding picks up the new requirement.
                Set(ref _isExpiryDateRequired, value == OrderApplicability.GoodTillDate, IsExpiryDateRequiredPropertyName, ExpiryDatePropertyName);
            }
        }

        public bool IsApplicabilityVisible { get; set; }

        /// <summary>
        /// Empty here; derived classes may override it to supply a message.
        /// </summary>
        public virtual string GuaranteedMessage
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// A null parent amount changes nothing more. Otherwise it caps the quantity, e.g. a parent
        /// of 5000 sets QuantityModel.Max to 5000. When the amount is not editable and the order is
        /// enabled, the quantity is also forced to 5000.
        /// </summary>
        public decimal? ParentAmount
        {
            get { return _parentAmount; }
            set
            {
                Set(ref _parentAmount, value, ParentAmountPropertyName);

                if (!_parentAmount.HasValue)
                    return;

                QuantityModel.Max = _parentAmount.Value;
                
                if (!IsAmountEditable && IsEnabled)
                    QuantityModel.Value = _parentAmount.Value;
            }
        }

        /// <summary>
        /// Changing the guaranteed flag re-notifies the trailing switch and all three price fields,
        /// because their validation depends on it. It then runs the OnGuaranteedChanged hook.
        /// </summary>
        public bool IsGuaranteed
        {
            get { return _isGuaranteed; }
            set
            {
                Set(
                    ref _isGuaranteed,
                    value,
                    OnGuaranteedChanged,
                    IsGuaranteedPropertyName,
                    IsTrailingEnabledPropertyName,
                    TriggerPricePropertyName,
                    DistanceAwayPropertyName,
                    TrailingDistancePropertyName);
            }
        }

        /// <summary>
        /// Always false here; derived classes decide when a guaranteed order can be chosen.
        /// </summary>
        public virtual bool IsGuaranteedEnabled
        {
            get { return false; }
        }

        public bool IsGuaranteedVisible
        {
            // Visible only when the market allows guaranteed orders and the parent is not an entry
            // order.
            get { return Market.AllowGuaranteedOrders && !_isEntryOrder; }
        }

        /// <summary>
        /// Toggling trailing changes which handler derives which price (see
        /// OnTrailingDistanceChanged), so the price fields and the validity state are refreshed.
        /// </summary>
        public bool IsTrailing
        {
            get { return _isTrailing; }
            set
            {
                Set(
                    ref _isTrailing,
                    value,
                    RaiseValidityChanged,
                    IsTrailingPropertyName,
                    IsGuaranteedEnabledPropertyName,
                    TriggerPricePropertyName,
                    DistanceAwayPropertyName,
                    TrailingDistancePropertyName);
            }
        }

        /// <summary>
        /// Always false here; derived classes override it.
        /// </summary>
        public virtual bool IsTrailingEnabled
        {
            get { return false; }
        }

        public virtual bool IsTrailingVisible
        {
            get { return _sessionManager.ServerSettings != null && _sessionManager.ServerSettings.AllowTrailingStop; }
        }

        /// <summary>
        /// The handler is called directly rather than passed to Set, so it runs on every
        /// assignment, including when the value is unchanged.
        /// </summary>
        public decimal? TrailingDistance
        {
            get { return _trailingDistance; }
            set
            {
                Set(ref _trailingDistance, value, TrailingDistancePropertyName, DistanceAwayPropertyName, TriggerPricePropertyName);

                OnTrailingDistanceChanged();
            }
        }

        /// <summary>
        /// Minimum distance from the service for a non-guaranteed order, measured from
        /// ParentTriggerPrice; GuaranteedMinDistance below passes true for the guaranteed case.
        /// </summary>
        protected decimal? MinDistance
        {
            get { return _calculationsService.GetMinDistance(Market, false, ParentTriggerPrice); }
        }

        protected decimal? GuaranteedMinDistance
        {
            get { return _calculationsService.GetMinDistance(Market, true, ParentTriggerPrice); }
        }

        protected abstract decimal EffectiveMinDistance { get; }

        protected abstract bool IsStop { get; }

        /// <summary>
        /// Uses the parent trigger price when there is one and this is not a position order.
        /// Otherwise it uses the quote side matching the direction: Offer for a buy, Bid for a
        /// sell. It returns 0 with no quote.
        /// </summary>
        protected decimal EffectiveTriggerPrice
        {
            get
            {
                if (ParentTriggerPrice.HasValue && !IsPositionOrder)
                    return ParentTriggerPrice.Value;

                if (Quote == null)
                    return 0;

                return IsBuy ? Quote.Offer : Quote.Bid;
            }
        }

        public bool IsPositionOrder
        {
            get { return _isPositionOrder; }
            set { Set(ref _isPositionOrder, value, OnIsPositionOrderChanged, IsPositionOrderPropertyName); }
        }

        /// <summary>
        /// Enabling syncs the quantity editor, may apply one-time defaults for a new order, and
        /// raises the amount change. Disabling clears validation errors through the indexer and
        /// IsValid.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
				Set(ref _isEnabled, value, IsEnabledPropertyName, DistanceAwayPropertyName, TriggerPricePropertyName, TrailingDistancePropertyName, TrailingDistanceVisibilityPropertyName);

				QuantityModel.IsEnabled = value;

                EnsureIsInitialize(value);

                RaiseAmountChanged();
            }
        }

        /// <summary>
        /// An existing order always has data; a new one only once it is enabled.
        /// </summary>
        public bool HasData
        {
            get { return !IsNewOrder || IsEnabled; }
        }

        /// <summary>
        /// Expects a non-null quote, because the spread is computed from it at once. Bid and Offer
        /// are converted to points and their absolute difference is taken. If ToPoints gives 12345
        /// and 12340, SpreadPoints is 5 and Spread is Market.ToPrice(5).
        /// </summary>
        protected PriceDTO Quote
        {
            get { return _quote; }
            private set
            {
                _quote = value;

                SpreadPoints = Math.Abs(Market.ToPoints(_quote.Offer) - Market.ToPoints(_quote.Bid));
                Spread = Market.ToPrice(SpreadPoints);

                OnPropertyChanged(TriggerPricePropertyName);
            }
        }

        /// <summary>
        /// Ranges and validity are recomputed only when Set reports a changed spread. Ranges need a
        /// parent trigger price here.
        /// </summary>
        public decimal Spread
        {
            get { return _spread; }
            private set
            {
                if (Set(ref _spread, value, SpreadPropertyName))
                {
                    if (ParentTriggerPrice.HasValue)
                        UpdateMinMaxPrices();

                    RaiseValidityChanged();
                }
            }
        }

        public decimal SpreadPoints { get; private set; }

        public int? OrderId
        {
            get { return _orderId; }
            private set { Set(ref _orderId, value, OrderIdPropertyName); }
        }

        /// <summary>
        /// An order counts as new until SetOrder supplies an OrderId.
        /// </summary>
        public bool IsNewOrder
        {
            get { return !OrderId.HasValue; }
        }

        /// <summary>
        /// The value is rounded before it is stored. The bound label becomes "&gt;= " plus the
        /// price formatted for the market, or null when there is no bound.
        /// </summary>
        public decimal? MinTriggerPrice
        {
            get { return _minTriggerPrice; }
            protected set
            {
                decimal? max = RoundPrice(value);

                Set(ref _minTriggerPrice, max, MinTriggerPricePropertyName);

                string label = max.HasValue
                    ? ">= " + _dataFormatter.FormatPrice(max.Value, Market)
                    : null;

                Set(ref _minTriggerPriceValue, label, MinTriggerPriceValuePropertyName);
            }
        }

        public string MinTriggerPriceValue
        {
            get { return _minTriggerPriceValue; }
        }

        /// <summary>
        /// The min-price command's CanExecute depends on this flag, so the command is re-queried
        /// whenever it is set.
        /// </summary>
        public bool IsMinPriceVisible
        {
            get { return _isMinPriceVisible; }
            protected set
            {
                Set(ref _isMinPriceVisible, value, IsMinPriceVisiblePropertyName);

                ((ICommandEx)SetMinTriggerPriceCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Same as MinTriggerPrice, but the label reads "&lt;= " plus the formatted price.
        /// </summary>
        public decimal? MaxTriggerPrice
        {
            get { return _maxTriggerPrice; }
            protected set
            {
                decimal? min = RoundPrice(value);

                Set(ref _maxTriggerPrice, min, MaxTriggerPricePropertyName);

                string label = min.HasValue
                    ? "<= " + _dataFormatter.FormatPrice(min.Value, Market)
                    : null;

                Set(ref _maxTriggerPriceValue, label, MaxTriggerPriceValuePropertyName);
            }
        }

        public string MaxTriggerPriceValue
        {
            get { return _maxTriggerPriceValue; }
        }

        public bool IsMaxPriceVisible
        {
            get { return _isMaxPriceVisible; }
            protected set
            {
                Set(ref _isMaxPriceVisible, value, IsMaxPriceVisiblePropertyName);

                ((ICommandEx)SetMaxTriggerPriceCommand).RaiseCanExecuteChanged();
            }
        }

        public virtual bool IsBuy
        {
            get { return _isBuy; }
            set { Set(ref _isBuy, value, OnIsBuyChanged, IsBuyPropertyName); }
        }

        /// <summary>
        /// Changing the parent price goes through OnParentTriggerPriceChanged, which rebuilds the
        /// ranges and the linked price fields.
        /// </summary>
        public virtual decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set { Set(ref _parentTriggerPrice, value, OnParentTriggerPriceChanged, ParentTriggerPricePropertyName); }
        }

        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            set
            {
                _priceForDistanceAway = value;

                OnPriceForDistanceAwayChanged();
            }
        }

        public bool IsDistanceAwayMode
        {
            get { return _isDistanceAwayMode; }
            set { Set(ref _isDistanceAwayMode, value, IsDistanceAwayModePropertyName); }
        }

        /// <summary>
        /// Setting the trigger price may, through OnTriggerPriceChanged, recompute distance away
        /// and trailing distance.
        /// </summary>
        public decimal? TriggerPrice
        {
            get { return _triggerPrice; }
            set { Set(ref _triggerPrice, value, OnTriggerPriceChanged, TriggerPricePropertyName, DistanceAwayPropertyName, TrailingDistancePropertyName); }
        }

        /// <summary>
        /// Setting distance away recomputes the trigger price only in distance-away mode (see
        /// OnDistanceAwayChanged).
        /// </summary>
        public decimal? DistanceAway
        {
            get { return _distanceAway; }
            set { Set(ref _distanceAway, value, OnDistanceAwayChanged, DistanceAwayPropertyName, TriggerPricePropertyName, TrailingDistancePropertyName); }
        }

        /// <summary>
        /// Smallest price step, derived from the market's number of price decimal places.
        /// </summary>
        public decimal PriceIncrement
        {
            get { return Market.PriceDecimalPlaces.ToPipSize(); }
        }

        public NumberFormatInfo PriceFormatInfo
        {
            get { return DataFormatter.GetNumberFormat(Market.PriceDecimalPlaces); }
        }

        /// <summary>
        /// The old quantity model is unregistered before the new one is registered with AddModel,
        /// so only one child model is tracked at a time.
        /// </summary>
        public QuantityViewModel QuantityModel
        {
			get { return _quantityModel; }
	        private set
	        {
				if (_quantityModel != null)
					RemoveModel(_quantityModel);

		        Set(ref _quantityModel, value, QuantityModelPropertyName);

				if (value != null)
					AddModel(value);
	        }
        }

        #endregion

        #region CloseViewModel overrides

        /// <summary>
        /// A disabled order defers to the base check only. An enabled one also needs a valid
        /// quantity, both price fields, a trailing distance when trailing, and an in-range trigger
        /// price.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (!IsEnabled)
                    return base.IsValid;

                if (!QuantityModel.IsValid)
                    return false;

                if (!DistanceAway.HasValue)
                    return false;

                if (!TriggerPrice.HasValue)
                    return false;

                if (IsTrailing)
                {
                    if (!TrailingDistance.HasValue)
                        return false;
                }

                if (!IsTriggerPriceValid)
                    return false;

                return base.IsValid;
            }
        }

        /// <summary>
        /// Without a quote nothing can be checked, so the result is false. Trailing orders skip the
        /// range check. Otherwise the service judges TriggerPrice against the parent rate, with the
        /// direction and stop flags passed negated and an empty trigger price treated as 0.
        /// </summary>
        private bool IsTriggerPriceValid
        {
            get
            {
                if (Quote != null)
                {
                    if (!IsTrailing)
                    {
                        return _calculationsService.IsPriceValidAttached(
                            !IsBuy,
                            !IsStop,
                            _isEntryOrder,
                            Market,
                            Quote,
                            GetParentTriggerPrice(),
                            TriggerPrice ?? 0,
                            IsGuaranteed);
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Validation errors for data binding. A disabled order reports none. Each of the three
        /// price fields reports the empty message first and the out-of-range message second. Any
        /// other column falls through to the base.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (!IsEnabled)
                    return string.Empty;

                if (columnName == DistanceAwayPropertyName)
                {
                    if (!DistanceAway.HasValue)
                    {
                        return GetString(EmptyRateErrorKey);
                    }
                    if (!IsTriggerPriceValid)
                    {
                        return GetString(IncorrectPriceErrorKey);
                    }
                }

                if (columnName == TriggerPricePropertyName)
                {
                    if (!TriggerPrice.HasValue)
                    {
                        return GetString(EmptyRateErrorKey);
                    }
                    if (!IsTriggerPriceValid)
                    {
                        return GetString(IncorrectPriceErrorKey);
                    }
                }

                if (columnName == TrailingDistancePropertyName)
                {
                    if (!TrailingDistance.HasValue)
                    {
                        return GetString(EmptyRateErrorKey);
                    }
                    if (!IsTriggerPriceValid)
                    {
                        return GetString(IncorrectPriceErrorKey);
                    }
                }

                return base[columnName];
            }
        }

        public IDelegateCommand SetMinTriggerPriceCommand { get; private set; }

        public IDelegateCommand SetMaxTriggerPriceCommand { get; private set; }
        #endregion
        #region Constructor

        /// <summary>
        /// quote and parentTriggerPrice are written straight to their fields, so the spread and
        /// change handlers do not run during construction. SpreadPoints and Spread keep their
        /// defaults until OnPriceChanged.
        /// </summary>
        protected AttachedOrderSettingsViewModel(
			ApiMarketInformationDTO market,
			IDataFormatter dataFormatter,
			ILocalizationRegistry localizationRegistry,
			IPropertyRegistry propertyRegistry,
			IEventAggregator eventAggregator,
            PriceDTO quote,
            decimal? parentTriggerPrice,
            bool isEntryOrder,
            [NotNull] ISessionManager sessionManager,
            [NotNull] ITradingCalculationsService calculationsService)
			: base(localizationRegistry, eventAggregator, market)
        {
            if (dataFormatter == null)
                throw new ArgumentNullException("dataFormatter");

            if (sessionManager == null)
                throw new ArgumentNullException("sessionManager");

            if (calculationsService == null)
                throw new ArgumentNullException("calculationsService");

            _dataFormatter = dataFormatter;
            _quote = quote;
            _parentTriggerPrice = parentTriggerPrice;
            _isEntryOrder = isEntryOrder;
            _sessionManager = sessionManager;
            _calculationsService = calculationsService;

            SetMaxTriggerPriceCommand = new DelegateCommandEx(OnSetMaxTriggerPriceCommand, CanSetMaxTriggerPriceCommand);
            SetMinTriggerPriceCommand = new DelegateCommandEx(OnSetMinTriggerPriceCommand, CanSetMinTriggerPriceCommand);

	        // The quantity editor is created before UpdateMinMaxPrices runs, and its setter
	        // registers it as a child model.
	        QuantityModel = new QuantityViewModel(market, localizationRegistry, dataFormatter, propertyRegistry, eventAggregator, false);

            Applicabilities = GetApplicabilities();

            // Runs last because the range setters need _dataFormatter, and the range itself needs
            // the quote. Nothing is computed when the quote or market is null.
            UpdateMinMaxPrices();
        }

        #endregion

        #region IOrderSubSettings Members

        /// <summary>
        /// Order of assignments matters. IsBuy comes first, and its handler applies defaults, so
        /// the loaded trigger price then overwrites them. OrderId is set before IsEnabled, so the
        /// order is no longer new and EnsureIsInitialize skips the defaults.
        /// </summary>
        public virtual void SetOrder(IAttachedOrderDetails order)
        {
            IsBuy = order.Direction == OrderDirection.Buy;
            OrderId = order.OrderId;
            TriggerPrice = order.TriggerPrice;
			QuantityModel.Value = order.Amount;
            SelectedApplicability = order.Applicability;
            ExpiryDate = order.ExpiryDateTimeUTC;
            IsEnabled = true;
        }

        /// <summary>
        /// Each quote updates the spread and rebuilds the allowed trigger-price range.
        /// </summary>
        public virtual void OnPriceChanged(PriceDTO quote)
        {
            Quote = quote;

            UpdateMinMaxPrices();
        }

        /// <summary>
        /// A new order is sent with OrderId 0. Expiry is included only for GoodTillDate.
        /// </summary>
        public virtual GatewayStopLimitOrderDTO CreateGatewayStopLimitOrder()
        {
            GatewayStopLimitOrderDTO item = new GatewayStopLimitOrderDTO
            {
                OrderId = OrderId.GetValueOrDefault(),
                Quantity = EffectiveAmount.GetValueOrDefault(),
                Applicability = SelectedApplicability,
                ExpiryDateTimeUTC = IsExpiryDateRequired ? ExpiryDate : null,
                Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                TriggerPrice = TriggerPrice,
				MarketId = Market.MarketId,
            };

            return item;
        }

        /// <summary>
        /// This variant always uses GoodTillCancelled and carries no expiry or market id.
        /// </summary>
        public virtual ApiStopLimitOrderDTO CreateApiStopLimitOrder()
        {
            ApiStopLimitOrderDTO item = new ApiStopLimitOrderDTO
            {
                OrderId = OrderId.GetValueOrDefault(),
                Quantity = EffectiveAmount.GetValueOrDefault(),
                Applicability = OrderApplicability.GoodTillCancelled,
                Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                TriggerPrice = TriggerPrice,
            };

            return item;
        }

        /// <summary>
        /// Returns 0 here; derived classes supply the real trailing distance.
        /// </summary>
        protected virtual decimal GetTrailingDistance()
        {
            return 0;
        }

        #endregion

        #region Overrides of ViewModelBase

        /// <summary>
        /// Re-notifies the name and the three price fields so their localized labels and error
        /// messages are re-read in the new language.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            OnPropertyChanged(NamePropertyName, DistanceAwayPropertyName, TriggerPricePropertyName, TrailingDistancePropertyName);

            base.OnLocalizationChangedEvent(obj);
        }

        #endregion

        /// <summary>
        /// Derived classes turn the trigger price into a distance from the parent rate, and the
        /// distance back into a trigger price, in the two methods below.
        /// </summary>
        protected abstract decimal GetDistanceAway();

        protected abstract decimal GetTriggerPrice();

        /// <summary>
        /// Called when the direction changes and the first time a new order is enabled.
        /// </summary>
        protected abstract void SetDefaultValues();

        protected virtual void OnGuaranteedChanged()
        {
        }

		#region Private members

		/// <summary>
		/// Both commands copy a displayed bound into TriggerPrice. They can run only outside
		/// distance-away mode and while that bound is visible.
		/// </summary>
		private bool CanSetMinTriggerPriceCommand()
		{
			return !IsDistanceAwayMode && IsMinPriceVisible;
		}

		private void OnSetMinTriggerPriceCommand()
		{
			TriggerPrice = MinTriggerPrice;
		}

		private bool CanSetMaxTriggerPriceCommand()
		{
			return !IsDistanceAwayMode && IsMaxPriceVisible;
		}

		private void OnSetMaxTriggerPriceCommand()
		{
			TriggerPrice = MaxTriggerPrice;
		}

		/// <summary>
		/// Offers the three applicability choices, each labelled by looking up the enum member's
		/// name as a localization key.
		/// </summary>
		private ItemModel<OrderApplicability>[] GetApplicabilities()
		{
			return new[]
			{
				BuildModel(OrderApplicability.AllDayOrder),
				BuildModel(OrderApplicability.GoodTillCancelled),
				BuildModel(OrderApplicability.GoodTillDate),
			};
		}

		private ItemModel<OrderApplicability> BuildModel(OrderApplicability applicability)
		{
			return new ItemModel<OrderApplicability>(GetString(applicability.ToString()), applicability);
		}

        /// <summary>
        /// Without a parent trigger price this reads the quote: Bid for a buy, Offer for a sell.
        /// Callers must therefore have a quote when no parent price is set.
        /// </summary>
        protected decimal GetParentTriggerPrice()
        {
            if (!ParentTriggerPrice.HasValue)
            {
                return IsBuy ? Quote.Bid : Quote.Offer;
            }
            else
            {
                return ParentTriggerPrice.Value;
            }
        }

        /// <summary>
        /// Fills MinTriggerPrice from the service's GetMaxRangeOnAtached and MaxTriggerPrice from
        /// GetMinRangeOnAtached. Both use the parent rate, quote, guaranteed flag, entry-order flag
        /// and stop flag.
        /// </summary>
        protected void UpdateMinMaxPrices()
        {
            if (Quote != null && Market != null)
            {
                decimal parentRate = GetParentTriggerPrice();

                MinTriggerPrice = _calculationsService.GetMaxRangeOnAtached(parentRate, Market, Quote, IsGuaranteed, _isEntryOrder, IsStop);
                MaxTriggerPrice = _calculationsService.GetMinRangeOnAtached(parentRate, Market, Quote, IsGuaranteed, _isEntryOrder, IsStop);
            }
        }

        /// <summary>
        /// Clearing the parent price leaves everything as it is. A new value rebuilds the ranges
        /// and reruns the three handlers, so the linked fields follow the new base price.
        /// </summary>
        private void OnParentTriggerPriceChanged()
        {
            if (!ParentTriggerPrice.HasValue)
                return;

            UpdateMinMaxPrices();

            OnTriggerPriceChanged();

            OnDistanceAwayChanged();

            OnTrailingDistanceChanged();
        }

        /// <summary>
        /// Same cascade as the parent-price handler, triggered by PriceForDistanceAway; a null
        /// value does nothing.
        /// </summary>
        private void OnPriceForDistanceAwayChanged()
        {
            if (!PriceForDistanceAway.HasValue)
                return;

            UpdateMinMaxPrices();

            OnTriggerPriceChanged();

            OnDistanceAwayChanged();

            OnTrailingDistanceChanged();
        }

        /// <summary>
        /// A new direction changes the valid range, so the range is rebuilt and derived classes
        /// reset their defaults.
        /// </summary>
        private void OnIsBuyChanged()
        {
            UpdateMinMaxPrices();
            SetDefaultValues();
        }

        /// <summary>
        /// The mode flags keep the handlers from looping. Outside distance-away mode the trigger
        /// price drives distance away; in distance-away mode OnDistanceAwayChanged drives the
        /// trigger price instead. When trailing, neither runs here, because
        /// OnTrailingDistanceChanged derives both.
        /// </summary>
        private void OnTriggerPriceChanged()
        {
            if (!IsDistanceAwayMode && !IsTrailing)
            {
                DistanceAway = GetDistanceAway();
            }

            if (!IsTrailing)
            {
                TrailingDistance = GetTrailingDistance();
            }

            UpdateMinMaxPrices();

            RaiseValidityChanged();
        }

        /// <summary>
        /// Mirror of OnTriggerPriceChanged. Distance away feeds the trigger price only in
        /// distance-away mode, and the trailing distance is refreshed when not trailing.
        /// </summary>
        private void OnDistanceAwayChanged()
        {
            if (IsDistanceAwayMode && !IsTrailing)
            {
                TriggerPrice = GetTriggerPrice();
            }

            if (!IsTrailing)
            {
                TrailingDistance = GetTrailingDistance();
            }

            RaiseValidityChanged();
        }

        /// <summary>
        /// In trailing mode the trailing distance is the input, and both the trigger price and
        /// distance away are derived from it. Their own handlers then skip recomputation because
        /// IsTrailing is true.
        /// </summary>
        private void OnTrailingDistanceChanged()
        {
            if (IsTrailing)
            {
                TriggerPrice = GetTriggerPrice();
                DistanceAway = GetDistanceAway();
            }

            RaiseValidityChanged();
        }

        /// <summary>
        /// Position orders use the quote rather than the parent price in EffectiveTriggerPrice, so
        /// ranges and validity are refreshed. The ranges are rebuilt only when a parent price
        /// exists.
        /// </summary>
        private void OnIsPositionOrderChanged()
        {
            if (ParentTriggerPrice != null)
                UpdateMinMaxPrices();

            RaiseValidityChanged();
        }

        /// <summary>
        /// Defaults are applied once, and only for a new order being enabled. Existing orders keep
        /// the values loaded by SetOrder.
        /// </summary>
        private void EnsureIsInitialize(bool isEnabled)
        {
            if (!IsNewOrder || _isInitialized || !isEnabled)
                return;

            SetDefaultValues();

            _isInitialized = true;
        }

        #endregion
    }
}
