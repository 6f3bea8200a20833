/*
 * Holds the editable state of one order attached to a parent order, such as a stop or a limit, for
 * an order-entry form, and keeps its trigger price, its distance in points and its estimated P&L
 * in step with each other. EditMode picks which of those three values the user drives; the private
 * Update methods derive the other two from it, and each one returns early in the mode where its
 * output is the user's input, so the cycle of setters stops after one pass. Allowed trigger ranges
 * come from ITradingCalculationsService, or from the knockout close price on knockout markets, and
 * are shown as "<=" or ">=" labels. Validation runs through IsValid and the column indexer.
 * ValuedPropertyWereChangedEvent is raised for edits made in the active mode while the order is
 * valid, and whenever the order is disabled.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Core;
using IxneDor.Enums;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;
using System;
using System.Globalization;
using System.Windows;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public abstract class AttachedOrderSettingsViewModel :
        AmountAwareViewModel,
        IAttachedOrder,
        IOrderFormSettingsDepended
    {
        /// <summary>
        /// Raised by RaiseValuedPropertiesWereChanged only when the order is enabled and valid, or
        /// when it is disabled and the caller skips the validity check.
        /// </summary>
        public event EventHandler ValuedPropertyWereChangedEvent;

        /// <summary>
        /// Localization keys passed to GetString by the column indexer: the first is for an empty
        /// field and the second for a value outside the allowed range.
        /// </summary>
        private const string EmptyRateErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";
        private const string IncorrectPriceErrorKey = "OrderEntry_Rate_OutOfRange";

        private readonly IDataFormatter _dataFormatter;
        private readonly bool _isEntryOrder;
        /// <summary>
        /// Starts as a default instance so that IsAmountEditable and IsTrailingVisible can be read
        /// before OnOrderFormSettingsChanged supplies the real settings.
        /// </summary>
        private OrderFormSettings _settings = new OrderFormSettings();
        private readonly IMoneyService _moneyService;
        private readonly ITradingCalculationsService _calculationsService;
        private readonly IAttachedOrderStrategy _attachedOrderStrategy;

        /// <summary>
        /// Set once by EnsureIsInitialize so that defaults are applied only on the first enable of
        /// a new order.
        /// </summary>
        private bool _isInitialized = false;

        private EditMode _editMode;
        public EditMode EditMode
        {
            get { return _editMode; }
            set { Set(ref _editMode, value); }
        }

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set { Set(ref _isActive, value); }
        }

        public ItemModel<OrderApplicability>[] Applicabilities { get; }

        private bool _isExpiryDateRequired;
        public bool IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        private DateTime? _expiryDate;
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate, value); }
        }

        private OrderApplicability _selectedApplicability;
        public OrderApplicability SelectedApplicability
        {
            get { return _selectedApplicability; }
            set
            {
                Set(ref _selectedApplicability, value);
                // IsExpiryDateRequired has no setter, so it is updated here; it is true only for
                // GoodTillDate, and ExpiryDate is re-notified so bound views re-evaluate the date
                // field when that flag flips.
                if (Set(ref _isExpiryDateRequired, value == OrderApplicability.GoodTillDate))
                {
                    OnPropertyChanged(nameof(IsExpiryDateRequired));
                    OnPropertyChanged(nameof(ExpiryDate));
                }
            }
        }

        public bool IsApplicabilityVisible { get; set; }

        public virtual string GuaranteedMessage
        {
            get { return string.Empty; }
        }

        public abstract Visibility TrailingDistanceVisibility { get; }

        public abstract Visibility IsGuaranteedVisibility { get; }

        public abstract string Name { get; }

        private decimal? _parentAmount;
        public decimal? ParentAmount
        {
            get { return _parentAmount; }
            set
            {
                Set(ref _parentAmount, value);
                // A null parent amount leaves the current quantity limit and value unchanged.
                if (_parentAmount == null) return;

                QuantityModel.Max = _parentAmount.Value;
                // When the amount is not editable (IsAmountEditable is false for MT4 users), the
                // enabled attached order always takes the parent's full amount; otherwise only the
                // upper limit follows the parent.
                if (!IsAmountEditable && IsEnabled)
                    QuantityModel.Value = _parentAmount.Value;
            }
        }

        private bool _isGuaranteed;
        public bool IsGuaranteed
        {
            get { return _isGuaranteed; }
            set
            {
                // OnGuaranteedChanged runs inside Set before the extra notifications, and the
                // notifications are sent only when the value actually changed.
                if (Set(ref _isGuaranteed, value, OnGuaranteedChanged))
                    OnPropertyChanged(nameof(IsTrailingEnabled),
                                      nameof(TriggerPrice),
                                      nameof(Points));
            }
        }

        public virtual bool IsGuaranteedEnabled
        {
            get { return false; }
        }

        public bool IsGuaranteedVisible
        {
            // Hidden for entry orders even when the market allows guaranteed orders.
            get { return Market.AllowGuaranteedOrders && !_isEntryOrder; }
        }

        public abstract decimal MaxEstimatedPnl { get; }
        public abstract decimal MinEstimatedPnl { get; }

        public decimal TrailingDistanceMinimum
        {
            // Trailing orders may not go below zero distance; otherwise the minimum is effectively
            // unbounded.
            get { return IsTrailing ? decimal.Zero : decimal.MinValue; }
        }

        protected abstract decimal EffectiveMinDistance { get; }

        private bool _isTrailing;
        public bool IsTrailing
        {
            get { return _isTrailing; }
            set { Set(ref _isTrailing, value, OnIsTrailingChanged); }
        }

        public virtual bool IsTrailingEnabled
        {
            get { return false; }
        }

        public virtual bool IsTrailingVisible
        {
            get { return !Market.IsKnockout && _settings.AllowTrailingStop; }
        }

        private bool _isPositionOrder;
        public bool IsPositionOrder
        {
            get { return _isPositionOrder; }
            set { Set(ref _isPositionOrder, value, OnIsPositionOrderChanged); }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (Set(ref _isEnabled, value, OnIsEnabledChanged))
                    OnPropertyChanged(nameof(Points), nameof(TriggerPrice),
                        nameof(EstimatedPnl), nameof(TrailingDistanceVisibility), nameof(ShowEstimatedPnl));
            }
        }

        public bool CanIsEnabledChanged
        {
            get
            {
                // DMA markets never allow the toggle, whatever the stored flag is.
                return !Market.IsDMA && _canIsEnabledChanged;
            }
            set { Set(ref _canIsEnabledChanged, value); }
        }

        private bool _canIsEnabledChanged = true;

        public bool HasData
        {
            // && binds tighter than ||, so this is true for an existing order with a non-zero id,
            // or for any order that is currently enabled.
            get { return OrderId != null && OrderId != 0 || IsEnabled; }
        }

        private PriceDTO _quote;
        protected PriceDTO Quote
        {
            get { return _quote; }
            // Only OnPriceChanged assigns this; the constructor writes _quote directly, so Spread
            // and SpreadPoints stay at zero until the first price update.
            private set
            {
                _quote = value;
                if (_quote != null)
                {
                    // Spread is measured in points as the absolute gap between offer and bid, so
                    // it does not depend on which side is higher; a null quote keeps the previous
                    // SpreadPoints.
                    SpreadPoints = Math.Abs(Market.ToPoints(_quote.Offer) - Market.ToPoints(_quote.Bid));
                }
                Spread = Market.ToPrice(SpreadPoints);

                OnPropertyChanged(nameof(TriggerPrice));
            }
        }

        private decimal _spread;
        public decimal Spread
        {
            get { return _spread; }
            private set
            {
                if (Set(ref _spread, value))
                {
                    // Bounds depend on the parent price, so they are recomputed only when one is
                    // known; validity is re-raised either way.
                    if (ParentTriggerPrice != null)
                        UpdateMinMaxPrices();
                    RaiseValidityChanged();
                }
            }
        }

        public decimal SpreadPoints { get; private set; }

        private int? _orderId;
        public int? OrderId
        {
            get { return _orderId; }
            private set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// An order without an id has not been placed yet; SetOrder is what gives an order an id.
        /// </summary>
        public bool IsNewOrder
        {
            get { return OrderId == null; }
        }

        public bool IsUpdateOrder { get; set; }

        private decimal? _minTriggerPrice;
        public decimal? MinTriggerPrice
        {
            get { return _minTriggerPrice; }
            protected set
            {
                // The bound is rounded before storing, and its "<= price" label is rebuilt from
                // the rounded value; the label property is notified only when the text changes.
                var roundedValue = RoundPrice(value);
                Set(ref _minTriggerPrice, roundedValue);
                var minTriggerPriceValue = roundedValue != null
                    ? "<= " + _dataFormatter.FormatPrice((decimal)roundedValue, Market)
                    : null;

                if (Set(ref _minTriggerPriceValue, minTriggerPriceValue))
                    OnPropertyChanged(nameof(MinTriggerPriceValue));
            }
        }

        private decimal? _minTriggerKoPrice;
        public decimal? MinTriggerKoPrice
        {
            get { return _minTriggerKoPrice; }
            set
            {
                Set(ref _minTriggerKoPrice, value);
                // Knockout bounds are stored unrounded and formatted with the market's knockout
                // formatter; TriggerPrice is re-notified because its validity depends on this
                // bound.
                var minTriggerKoPriceValue = value != null ? "<= " + Market.FormattedKnockoutPrice(value.Value) : null;
                if (Set(ref _minTriggerKoPriceValue, minTriggerKoPriceValue))
                    OnPropertyChanged(nameof(MinTriggerPriceValue), nameof(TriggerPrice));
            }
        }

        private string _minTriggerKoPriceValue;
        private string _minTriggerPriceValue;
        public string MinTriggerPriceValue
        {
            // One label property serves both market kinds; the knockout or standard backing string
            // is picked each time it is read.
            get { return Market.IsKnockout ? _minTriggerKoPriceValue : _minTriggerPriceValue; }
        }

        private bool _isMinPriceVisible;
        public bool IsMinPriceVisible
        {
            get { return _isMinPriceVisible; }
            protected set
            {
                Set(ref _isMinPriceVisible, value);
                // The set-to-bound command depends on this flag, so its CanExecute is re-queried
                // whenever the flag is assigned.
                SetMinTriggerPriceCommand.RaiseCanExecuteChanged();
            }
        }

        private decimal? _maxTriggerPrice;
        public decimal? MaxTriggerPrice
        {
            get { return _maxTriggerPrice; }
            protected set
            {
                // Same rounding and ">= price" labeling as MinTriggerPrice.
                var roundedValue = RoundPrice(value);
                Set(ref _maxTriggerPrice, roundedValue);
                var maxTriggerPriceValue = roundedValue != null
                    ? ">= " + _dataFormatter.FormatPrice((decimal)roundedValue, Market)
                    : null;

                if (Set(ref _maxTriggerPriceValue, maxTriggerPriceValue))
                    OnPropertyChanged(nameof(MaxTriggerPriceValue));
            }
        }

        private decimal? _maxTriggerKoPrice;
        public decimal? MaxTriggerKoPrice
        {
            get { return _maxTriggerKoPrice; }
            set
            {
                Set(ref _maxTriggerKoPrice, value);
                // Same as MinTriggerKoPrice, but for the lower bound used by non-stop orders.
                var maxTriggerKoPriceValue = value != null ? ">= " + Market.FormattedKnockoutPrice(value.Value) : null;
                if (Set(ref _maxTriggerKoPriceValue, maxTriggerKoPriceValue))
                    OnPropertyChanged(nameof(MaxTriggerPriceValue), nameof(TriggerPrice));
            }
        }

        private string _maxTriggerKoPriceValue;
        private string _maxTriggerPriceValue;
        public string MaxTriggerPriceValue
        {
            get { return Market.IsKnockout ? _maxTriggerKoPriceValue : _maxTriggerPriceValue; }
        }

        private bool _isMaxPriceVisible;
        public bool IsMaxPriceVisible
        {
            get { return _isMaxPriceVisible; }
            protected set
            {
                Set(ref _isMaxPriceVisible, value);
                SetMaxTriggerPriceCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _isBuy;
        public virtual bool IsBuy
        {
            get { return _isBuy; }
            set { Set(ref _isBuy, value, OnIsBuyChanged); }
        }

        private decimal? _parentTriggerPrice;
        public decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set { Set(ref _parentTriggerPrice, value, OnParentTriggerPriceChanged); }
        }

        private decimal? _parentTriggerPriceForEstimatedPnl;
        public decimal? ParentTriggerPriceForEstimatedPnl
        {
            get { return _parentTriggerPriceForEstimatedPnl; }
            // These "For..." inputs feed only the P&L and points derivations, so the parent can
            // supply a different price or direction for them than for range checks.
            set { Set(ref _parentTriggerPriceForEstimatedPnl, value, OnParentTriggerPriceForEstimatedPnl); }
        }

        private decimal? _parentTrigerPriceForPoints;
        public decimal? ParentTrigerPriceForPoints
        {
            get { return _parentTrigerPriceForPoints; }
            set { Set(ref _parentTrigerPriceForPoints, value, OnParentTrigerPriceForPoints); }
        }

        private bool _isBuyForEstimatedPnl;
        public bool IsBuyForEstimatedPnl
        {
            get { return _isBuyForEstimatedPnl; }
            set { Set(ref _isBuyForEstimatedPnl, value, OnIsBuyForEstimatedPnl); }
        }

        private decimal? _priceForDistanceAway;
        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            set
            {
                // No equality check: every assignment, including an unchanged value, re-runs the
                // bounds update.
                _priceForDistanceAway = value;
                OnPriceForDistanceAwayChanged();
            }
        }


        private decimal? _triggerPrice;
        public decimal? TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                if (Set(ref _triggerPrice, value, OnTriggerPriceChanged))
                {
                    // Only an edit made in Price mode counts as a user change here; prices derived
                    // from points or P&L are reported by their own setters, so one edit raises the
                    // event once.
                    if (_editMode == EditMode.Price)
                        RaiseValuedPropertiesWereChanged();
                    OnPropertyChanged(nameof(Points), nameof(TriggerPrice));
                }
            }
        }

        private decimal? _points;
        public decimal? Points
        {
            get { return _points; }
            set
            {
                if (Set(ref _points, value, OnPointsChanged))
                {
                    // In trailing mode the points value is the user's input whatever EditMode is,
                    // so its changes are reported too.
                    if (_editMode == EditMode.Points || _isTrailing)
                        RaiseValuedPropertiesWereChanged();
                    OnPropertyChanged(nameof(TriggerPrice));
                }
            }
        }

        public bool ShowEstimatedPnl
        {
            // P&L is not shown for trailing orders, since their exit price is not fixed.
            get { return IsEnabled && !IsTrailing; }
        }


        private decimal? _estimatedPnl;
        public decimal? EstimatedPnl
        {
            get { return _estimatedPnl; }
            set
            {
                if (Set(ref _estimatedPnl, value, OnEstimatedPnlChanged))
                    if (_editMode == EditMode.EstimatedPnl)
                        RaiseValuedPropertiesWereChanged();
            }
        }

        public int NumberDecimalDigitsEstimatedPnl { get; }

        public double SmallChangeEstimatedPnl
        {
            get
            {
                // Worked example: an account currency with precision 2 gives 1 / 10^2 = 0.01 per
                // spin step.
                return 1 / Math.Pow(10, NumberDecimalDigitsEstimatedPnl);
            }
        }

        public decimal PriceIncrement
        {
            get
            {
                // Knockout prices move in steps of 0.1, which matches the one-decimal format in
                // PriceFormatInfo; other markets use the pip size for their decimal places.
                return Market.IsKnockout ? 0.1m : PipsHelper.ToPipSize(Market.PriceDecimalPlaces);
            }
        }

        public NumberFormatInfo PriceFormatInfo
        {
            get
            {
                return !Market.IsKnockout ? DataFormatter.GetNumberFormat(Market.PriceDecimalPlaces) : DataFormatter.GetNumberFormat(1);
            }
        }

        private QuantityViewModel _quantityModel;
        public QuantityViewModel QuantityModel
        {
            get { return _quantityModel; }
            private set
            {
                // The previous model is detached with RemoveModel before the new one is registered
                // with AddModel, so at most one quantity model stays attached.
                if (_quantityModel != null)
                    RemoveModel(_quantityModel);

                Set(ref _quantityModel, value);

                if (value != null)
                    AddModel(value);

            }
        }
        private decimal? EffectiveAmount
        {
            // Enabled gives the entered quantity; disabled gives null for a new order and 0 for an
            // existing one. Both become 0 in the DTOs through "?? 0".
            get { return IsEnabled ? QuantityModel.Value : IsNewOrder ? (decimal?)null : 0m; }
        }

        public bool IsAmountEditable
        {
            get { return !_settings.IsMT4User; }
        }

        private decimal? _knockoutOpenPrice;
        public decimal? KnockoutOpenPrice
        {
            get => _knockoutOpenPrice;
            set
            {
                if (Set(ref _knockoutOpenPrice, value))
                {
                    OnPropertyChanged(nameof(KnockoutOpenPrice));
                    // In EstimatedPnl mode points are derived after the price, in
                    // OnEstimatedPnlChanged, so they are not recomputed from here.
                    if (_editMode != EditMode.EstimatedPnl)
                        UpdatePoints();
                }
            }
        }

        private decimal? _knockoutClosePrice;
        public decimal? KnockoutClosePrice
        {
            get => _knockoutClosePrice;
            set
            {
                if (Set(ref _knockoutClosePrice, value))
                {
                    OnPropertyChanged(nameof(KnockoutClosePrice));
                    if (_knockoutClosePrice != null)
                    {
                        // A new close price moves the knockout bound for this order, so the bounds
                        // are rebuilt only when the close price is known.
                        UpdateMinMaxKoPrices();
                    }

                    if (_editMode != EditMode.EstimatedPnl)
                        UpdatePoints();
                }
            }
        }

        private decimal? _knockoutLevel;
        public decimal? KnockoutLevel
        {
            get => _knockoutLevel;
            set
            {
                // No equality check: every assignment re-runs the trigger-price derivations,
                // because knockout P&L is computed from this level.
                _knockoutLevel = value;
                OnKnockoutLevelChanged();
            }
        }

        protected decimal? MinDistance
        {
            // The same service call as GuaranteedMinDistance, with the guaranteed flag off; both
            // are measured from the parent trigger price.
            get { return _calculationsService.GetMinDistance(Market, false, ParentTriggerPrice); }
        }

        protected decimal? GuaranteedMinDistance
        {
            get { return _calculationsService.GetMinDistance(Market, true, ParentTriggerPrice); }
        }

        public abstract bool IsStop { get; }

        public override bool IsValid
        {
            get
            {
                // A disabled attached order does not block the form; only the base rules apply.
                if (!IsEnabled) return base.IsValid;
                if (!QuantityModel.IsValid) return false;
                // Points are required even for trailing orders, where they are the trailing
                // distance input; a trigger price is required only when not trailing.
                if (!Points.HasValue) return false;
                if (!IsTrailing && TriggerPrice == null) return false;
                if (!IsTriggerPriceValid) return false;

                return base.IsValid;
            }
        }

        private bool _isTriggerPriceValid;
        private bool IsTriggerPriceValid
        {
            // The getter has a side effect: it caches the result and, when validity flips,
            // re-notifies the three input fields so their error display refreshes. Any read,
            // including from IsValid or the indexer, can therefore raise PropertyChanged.
            get
            {
                bool isValid;
                if (Market.IsKnockout)
                {
                    // Knockout stops must be positive and at or below the stop bound; other
                    // knockout orders must be at or above their lower bound. A null bound makes
                    // the comparison false.
                    if (IsStop)
                        isValid = TriggerPrice != null && TriggerPrice.Value > 0 && TriggerPrice <= MinTriggerKoPrice;
                    else
                        isValid = TriggerPrice != null && TriggerPrice.Value > 0 && TriggerPrice >= MaxTriggerKoPrice;
                }
                else
                {
                    // Without a quote nothing can be checked, so the price is invalid; trailing
                    // orders skip the range check. The direction and stop flags are passed to the
                    // service negated.
                    isValid = Quote != null && (IsTrailing || _calculationsService.IsPriceValidAttached(
                        !IsBuy,
                        !IsStop,
                        _isEntryOrder,
                        Market,
                        Quote,
                        GetActiveParentTriggerPrice(),
                        TriggerPrice.GetValueOrDefault(),
                        IsGuaranteed));
                }

                var oldIsValid = _isTriggerPriceValid;
                _isTriggerPriceValid = isValid;
                if (oldIsValid != _isTriggerPriceValid)
                    OnPropertyChanged(nameof(TriggerPrice), nameof(Points), nameof(EstimatedPnl));

                return _isTriggerPriceValid;
            }
        }

        public override string this[string columnName]
        {
            get
            {
                // Disabled orders show no errors. Each of the three inputs reports "empty" before
                // "out of range", and the range check is shared, so an invalid price marks all
                // three fields.
                if (!IsEnabled) return string.Empty;
                if (columnName == nameof(Points))
                {
                    if (Points == null)
                        return GetString(EmptyRateErrorKey);
                    if (!IsTriggerPriceValid)
                        return GetString(IncorrectPriceErrorKey);
                }

                if (columnName == nameof(TriggerPrice))
                {
                    if (TriggerPrice == null)
                        return GetString(EmptyRateErrorKey);
                    if (!IsTriggerPriceValid)
                        return GetString(IncorrectPriceErrorKey);
                }

                if (columnName == nameof(EstimatedPnl))
                {
                    if (EstimatedPnl == null)
                        return GetString(EmptyRateErrorKey);
                    if (!IsTriggerPriceValid)
                        return GetString(IncorrectPriceErrorKey);
                }

                return base[columnName];
            }
        }

        public IDelegateCommand SetMinTriggerPriceCommand { get; }
        public IDelegateCommand SetMaxTriggerPriceCommand { get; }

        protected AttachedOrderSettingsViewModel(
            ApiMarketInformationDTO market,
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            IEventAggregator eventAggregator,
            PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder,
            ITradingCalculationsService calculationsService,
            IAttachedOrderStrategy attachedOrderStrategy,
            IMoneyService moneyService)
                : base(localizationRegistry, eventAggregator)
        {
            // Quote and parent price are written to fields rather than through setters, so no
            // change handlers run before the commands and the quantity model exist.
            Market = market;
            _dataFormatter = dataFormatter;
            _quote = quote;
            _parentTriggerPrice = parentTriggerPrice;
            _isEntryOrder = isEntryOrder;
            _calculationsService = calculationsService;
            _attachedOrderStrategy = attachedOrderStrategy;
            _moneyService = moneyService;

            // The commands are created before anything that could set the visibility flags,
            // because those setters call RaiseCanExecuteChanged on them.
            SetMaxTriggerPriceCommand = new DelegateCommandEx(OnSetMaxTriggerPriceCommand,
                CanSetMaxTriggerPriceCommand);
            SetMinTriggerPriceCommand = new DelegateCommandEx(OnSetMinTriggerPriceCommand, CanSetMinTriggerPriceCommand);
            // The quantity input starts disabled and follows IsEnabled through OnIsEnabledChanged.
            QuantityModel = new QuantityViewModel(localizationRegistry, dataFormatter, propertyRegistry, eventAggregator)
            {
                IsEnabled = false
            };
            QuantityModel.SetMarket(market);
            QuantityModel.AmountChanged += QuantityModel_AmountChanged;

            Applicabilities = GetApplicabilities();

            // Initial bounds are computed from the constructor's quote and parent price; each
            // update method does nothing when its inputs are missing, for example when the quote
            // is null or the market is not knockout.
            UpdateMinMaxPrices();
            UpdateMinMaxKoPrices();
            // The P&L spinner's decimal places follow the precision of the account currency.
            NumberDecimalDigitsEstimatedPnl = _moneyService.GetCurrency(_moneyService.AccountCurrencyId.Value).Precision;
        }

        public void RaisePicesChanged()
        {
            // Forces the bound views to re-read the three inputs and their error texts, for
            // example after bounds change outside the normal setter chain.
            OnPropertyChanged(nameof(TriggerPrice), nameof(Points), nameof(EstimatedPnl));
        }

        public override void OnClose()
        {
            base.OnClose();
            // Detaches the handler added in the constructor so the quantity model no longer calls
            // back into this instance.
            QuantityModel.AmountChanged -= QuantityModel_AmountChanged;
        }

        public void OnOrderFormSettingsChanged(OrderFormSettings settings)
        {
            _settings = settings;
        }

        public virtual void SetOrder(IAttachedOrderDetails order)
        {
            // IsBuy is set first so that the bounds and derived values use the right side before
            // the price is applied.
            IsBuy = order.Direction == OrderDirection.Buy;
            OrderId = order.OrderId;
            // On knockout markets with a knockout level, the stored trigger price is converted
            // through the calculator before use; otherwise it is used as given.
            TriggerPrice = Market.IsKnockout && order.KnockoutLevel != null ? Calculator.ComputeKnockoutPrice(Market, order.KnockoutLevel.Value, order.TriggerPrice) : order.TriggerPrice;
            QuantityModel.Value = order.Amount;
            SelectedApplicability = order.Applicability;
            ExpiryDate = order.ExpiryDateTimeUTC;

            // Enabled last: with OrderId already set, EnsureIsInitialize sees an existing order
            // and does not overwrite the loaded values with defaults.
            IsEnabled = true;
        }

        public virtual void OnPriceChanged(PriceDTO quote)
        {
            // Assigning Quote recomputes the spread and may refresh the standard bounds through
            // Spread; knockout markets then rebuild their own bounds.
            Quote = quote;
            if (Market.IsKnockout)
                UpdateMinMaxKoPrices();
            else
                UpdateMinMaxPrices();
        }

        private void OnKnockoutLevelChanged()
        {
            OnTriggerPriceChanged();
        }

        public virtual GatewayStopLimitOrderDTO CreateGatewayStopLimitOrder()
        {
            // OrderId 0 marks a new order. An expiry date is sent only for GoodTillDate, so a
            // stale date is dropped for other applicabilities.
            return new GatewayStopLimitOrderDTO
            {
                OrderId = OrderId ?? 0,
                Quantity = EffectiveAmount ?? 0,
                Applicability = SelectedApplicability,
                ExpiryDateTimeUTC = IsExpiryDateRequired ? ExpiryDate : null,
                Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                TriggerPrice = TriggerPrice,
                MarketId = Market.MarketId
            };
        }

        public virtual ApiStopLimitOrderDTO CreateApiStopLimitOrder()
        {
            // This DTO always uses GoodTillCancelled and carries no expiry or market id, whatever
            // applicability was selected.
            return new ApiStopLimitOrderDTO
            {
                OrderId = OrderId ?? 0,
                Quantity = EffectiveAmount ?? 0,
                Applicability = OrderApplicability.GoodTillCancelled,
                Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                TriggerPrice = TriggerPrice
            };
        }

        private void QuantityModel_AmountChanged(object sender, EventArgs e)
        {
            // A new amount changes the P&L in Price and Points modes, and changes the price in
            // EstimatedPnl mode; each call is a no-op in the other modes.
            UpdateEstimatedPnl();
            OnEstimatedPnlChanged();
            RaiseValuedPropertiesWereChanged();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            // Name and the localized error texts of Points and TriggerPrice depend on the
            // language, so they are re-queried.
            OnPropertyChanged(nameof(Name), nameof(Points), nameof(TriggerPrice));

            base.OnLocalizationChangedEvent(obj);
        }

        private void OnIsTrailingChanged()
        {
            // When trailing turns on, UpdatePoints returns early, so the entered distance is kept;
            // when it turns off, points are derived again from the price.
            UpdatePoints();
            OnPropertyChanged(nameof(IsGuaranteedEnabled),
                nameof(TriggerPrice),
                nameof(Points),
                nameof(ShowEstimatedPnl),
                nameof(TrailingDistanceMinimum));

            RaiseValidityChanged();
            RaiseValuedPropertiesWereChanged();
        }

        private void OnIsEnabledChanged()
        {
            // The quantity input follows this order's enabled state.
            QuantityModel.IsEnabled = _isEnabled;

            // The first enable of a new order applies the strategy's default trigger price once;
            // disabling always resets to defaults through SetDefaultValues.
            EnsureIsInitialize(_isEnabled);
            RaiseAmountChanged();
            RaiseValidityChanged();
            if (!IsEnabled)
                SetDefaultValues();

            // When disabling, the event fires without checking validity, so listeners always learn
            // that the order was switched off.
            RaiseValuedPropertiesWereChanged(withoutCheckOfValid: !IsEnabled);
        }

        private void OnParentTriggerPriceChanged()
        {
            // With no parent price, bounds and derived values keep their last state.
            if (ParentTriggerPrice == null) return;

            if (Market.IsKnockout)
                UpdateMinMaxKoPrices();
            else
                UpdateMinMaxPrices();

            // Both derivation paths are re-run from the new parent price; each one acts only in
            // its own EditMode.
            OnTriggerPriceChanged();
            OnPointsChanged();
        }

        private void OnParentTriggerPriceForEstimatedPnl()
        {
            UpdateEstimatedPnl();
            UpdatePriceFromEstimatedPnl();
        }

        private void OnParentTrigerPriceForPoints()
        {
            // Points are recomputed from the price except in EstimatedPnl mode; the price is
            // recomputed from points only in Points mode.
            if (_editMode != EditMode.EstimatedPnl)
                UpdatePoints();

            UpdateTrigerPriceFromPoints();
        }

        private void OnIsBuyForEstimatedPnl()
        {
            UpdateEstimatedPnl();
            UpdatePriceFromEstimatedPnl();
        }

        private void OnPriceForDistanceAwayChanged()
        {
            // A null value leaves the current bounds unchanged.
            if (PriceForDistanceAway == null)
                return;

            UpdateMinMaxPrices();
            UpdateMinMaxKoPrices();
        }

        private void OnIsBuyChanged()
        {
            // Direction changes both the bounds and the sign of every derivation, so each
            // derivation step is re-run; the Update methods skip the ones that do not apply in the
            // current mode.
            UpdateMinMaxPrices();
            UpdatePoints();
            UpdateTrigerPriceFromPoints();
            UpdatePriceFromEstimatedPnl();
        }

        private void OnTriggerPriceChanged()
        {
            // Trace in Price mode: a new price sets Points, whose handler calls
            // UpdateTrigerPriceFromPoints, which returns because the mode is not Points; the P&L
            // handler likewise returns. This stops the cycle after one pass.
            if (_editMode != EditMode.EstimatedPnl)
                UpdatePoints();

            UpdateEstimatedPnl();

            if (Market.IsKnockout)
                UpdateMinMaxKoPrices();
            else
                UpdateMinMaxPrices();

            RaiseValidityChanged();
        }

        private void OnPointsChanged()
        {
            UpdateTrigerPriceFromPoints();
            RaiseValidityChanged();
        }

        private void OnEstimatedPnlChanged()
        {
            // The order matters in EstimatedPnl mode: the price is derived first, and points are
            // then computed from that new price, because OnTriggerPriceChanged skips UpdatePoints
            // in this mode.
            UpdatePriceFromEstimatedPnl();
            if (_editMode == EditMode.EstimatedPnl)
                UpdatePoints();

        }

        private void OnIsPositionOrderChanged()
        {
            // Bounds need the parent price here; without it only validity is re-raised.
            if (ParentTriggerPrice != null)
                UpdateMinMaxPrices();
            RaiseValidityChanged();
        }

        protected void RaiseValuedPropertiesWereChanged(bool withoutCheckOfValid = false)
        {
            // Enabled orders notify only while valid; disabled orders notify only when the caller
            // passes withoutCheckOfValid.
            if (_isEnabled && IsValid ||
                !_isEnabled && withoutCheckOfValid)
                ValuedPropertyWereChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private decimal GetActiveParentTriggerPrice()
        {
            // Without a parent price, the market side is used: the offer for a buy and the bid for
            // a sell. Quote must then be non-null.
            return ParentTriggerPrice ?? (IsBuy ? Quote.Offer : Quote.Bid);
        }
        protected void UpdateMinMaxKoPrices()
        {
            if (Market != null && Market.IsKnockout && KnockoutClosePrice != null)
            {
                // Worked example: close price 100 with a minimum distance of 0.5 gives a stop
                // bound of "<= 99.5", or a ">= 100.5" bound for other orders. Only the bound for
                // this order's kind is updated.
                var minDistance = Calculator.GetMinDistanceForKoMarket(Market);

                if (IsStop)
                    MinTriggerKoPrice = KnockoutClosePrice - minDistance;
                else
                    MaxTriggerKoPrice = KnockoutClosePrice + minDistance;

                RaiseValidityChanged();
            }
        }

        protected void UpdateMinMaxPrices()
        {
            if (Quote != null && Market != null)
            {
                // All inputs, including guaranteed, entry, stop and direction flags, are passed to
                // the service on every call, so any of those changes needs a fresh call here.
                var activeParentTriggerPrice = GetActiveParentTriggerPrice();

                var maxRange = _calculationsService.GetMaxRangeOnAttached(activeParentTriggerPrice, Market, Quote, IsGuaranteed, _isEntryOrder, IsStop, IsBuy);
                var minRange = _calculationsService.GetMinRangeOnAttached(activeParentTriggerPrice, Market, Quote, IsGuaranteed, _isEntryOrder, IsStop, IsBuy);

                MinTriggerPrice = maxRange;
                MaxTriggerPrice = minRange;
            }
        }

        protected virtual void SetDefaultValues()
        {
            // Delegates to the strategy, which receives this view model to set the default trigger
            // price.
            _attachedOrderStrategy.SetDefaultTriggerPrice(this);
        }

        protected virtual void OnGuaranteedChanged()
        {
        }

        private bool CanSetMinTriggerPriceCommand()
        {
            // The set-to-bound shortcuts are offered only while the user edits the price directly
            // and the bound is shown.
            return _editMode == EditMode.Price && IsMinPriceVisible;
        }

        private void OnSetMinTriggerPriceCommand()
        {
            // The bound is assigned through the TriggerPrice setter, so the points, P&L and
            // validity follow as for a typed value.
            TriggerPrice = Market.IsKnockout ? MinTriggerKoPrice : MinTriggerPrice;
        }

        private bool CanSetMaxTriggerPriceCommand()
        {
            return _editMode == EditMode.Price && IsMaxPriceVisible;
        }

        private void OnSetMaxTriggerPriceCommand()
        {
            TriggerPrice = Market.IsKnockout ? MaxTriggerKoPrice : MaxTriggerPrice;
        }

        private ItemModel<OrderApplicability>[] GetApplicabilities()
        {
            // This array order is the order the choices appear in; each label is looked up with
            // the enum name as the localization key.
            return new[]
            {
                BuildModel(OrderApplicability.GoodTillDate),
                BuildModel(OrderApplicability.GoodTillCancelled),
                BuildModel(OrderApplicability.GoodForDay)
            };
        }

        private ItemModel<OrderApplicability> BuildModel(OrderApplicability applicability)
        {
            return new ItemModel<OrderApplicability>(GetString(applicability.ToString()), applicability);
        }

        private void EnsureIsInitialize(bool isEnabled)
        {
            // Only new orders that have not yet been initialized get defaults, and only when being
            // enabled.
            if (IsNewOrder && !_isInitialized && isEnabled)
            {
                SetDefaultValues();
                _isInitialized = true;
            }
        }

        private void UpdatePoints()
        {
            // Points are the user's input in Points mode or when trailing, so they are never
            // overwritten here.
            if (_editMode == EditMode.Points || IsTrailing) return;
            if (ParentTrigerPriceForPoints == null || TriggerPrice == null)
            {
                // Clearing Points runs OnPointsChanged, which only touches the price in Points
                // mode, and that mode has already returned above.
                Points = null;
                return;
            }

            if (Market.IsKnockout)
            {
                // Knockout points come from the calculator and ignore direction; other markets
                // pass the reversed direction and the stop flag to the service.
                var koPoint = Calculator.ComputeKoPointsFromKoPrice(TriggerPrice.Value, ParentTrigerPriceForPoints.Value, IsStop);
                Points = koPoint;
                return;
            }

            Points = _calculationsService.CalculatePointsFromPrice(Market, ParentTrigerPriceForPoints.Value, TriggerPrice.Value, !IsBuy, IsStop);
        }

        private void UpdateEstimatedPnl()
        {
            // In EstimatedPnl mode the P&L is the user's input and is never recomputed.
            if (_editMode == EditMode.EstimatedPnl) return;
            if (ParentTriggerPriceForEstimatedPnl == null || TriggerPrice == null)
            {
                EstimatedPnl = null;
                return;
            }

            if (Market.IsKnockout)
            {
                // With no knockout level, knockout markets fall through to the generic calculation
                // below.
                if (KnockoutLevel != null)
                {
                    var open = Calculator.ComputePriceFromKnockout(Market, KnockoutLevel.Value, ParentTriggerPriceForEstimatedPnl.Value);
                    var close = Calculator.ComputePriceFromKnockout(Market, KnockoutLevel.Value, TriggerPrice.Value);
                    // Without knockout info, the up or down direction is unknown, so the P&L is
                    // cleared.
                    if (Market.KnockoutInfo == null)
                    {
                        EstimatedPnl = null;
                        return;
                    }
                    var isUp = Market.KnockoutInfo.IsUp();

                    // Open and close are the parent and trigger prices converted through the
                    // knockout level; a null result from the service clears the P&L.
                    var value = _calculationsService.CalculateEstimatedPnl(Market, isUp, open, QuantityModel.Value.GetValueOrDefault(), IsStop, close);
                    if (value == null)
                    {
                        EstimatedPnl = null;
                        return;
                    }

                    var money = _moneyService.ConvertToAccountCurrency(IsBuy, Market.MarketCurrencyId, value.Value);
                    EstimatedPnl = money.TruncatedValue;
                    return;
                }
            }

            var pnLValue = _calculationsService.CalculateEstimatedPnl(
                    Market,
                    IsBuyForEstimatedPnl,
                    ParentTriggerPriceForEstimatedPnl.GetValueOrDefault(),
                    QuantityModel.Value.GetValueOrDefault(),
                    IsStop,
                    TriggerPrice.GetValueOrDefault());

            if (pnLValue == null)
            {
                EstimatedPnl = null;
                return;
            }

            // The result is converted to the account currency and truncated, not rounded, before
            // display.
            var estimatedPnl = _moneyService.ConvertToEstimatedPnL(pnLValue.Value, IsBuy, Market.ProductType, _moneyService.AccountCurrencyId.Value, Market.MarketCurrencyId);
            EstimatedPnl = estimatedPnl.TruncatedValue;
        }

        private void UpdateTrigerPriceFromPoints()
        {
            // Runs only in Points mode, so price changes derived in other modes cannot loop back
            // through here.
            if (_editMode != EditMode.Points)
                return;

            if (Points == null || ParentTrigerPriceForPoints == null)
            {
                TriggerPrice = null;
                return;
            }

            if (Market.IsKnockout)
            {
                TriggerPrice = Calculator.ComputeKoPriceFromKoPoints(Points.Value, ParentTrigerPriceForPoints.Value, IsStop);
                return;
            }

            TriggerPrice = _calculationsService.CalculatePriceFromPoints(Points.Value, Market, ParentTrigerPriceForPoints.Value, !IsBuy, IsStop);
        }

        private void UpdatePriceFromEstimatedPnl()
        {
            if (_editMode != EditMode.EstimatedPnl)
                return;

            // Both a P&L and an amount are needed to turn money into a price; otherwise the price
            // is cleared, which makes the order invalid.
            if (EstimatedPnl == null || QuantityModel.Value == null)
            {
                TriggerPrice = null;
                return;
            }

            var estimatedPnl = _moneyService.ConvertFromEstimatedPnL(EstimatedPnl.Value, IsBuyForEstimatedPnl, Market.ProductType,
                _moneyService.AccountCurrencyId.Value, Market.MarketCurrencyId, Market.IsFxJpyMarket || Market.IsKoIndexMarket);
            // The P&L is first converted from account currency to market terms and then to a
            // distance in points for the current amount.
            var points = _calculationsService.CalculatePointsFromPnl(estimatedPnl.Value, Market, QuantityModel.Value.Value, IsBuy, IsStop);

            if (points == null || ParentTriggerPriceForEstimatedPnl == null)
            {
                TriggerPrice = null;
                return;
            }

            if (Market.IsKnockout)
            {
                // Worked example: on an FX JPY market, 250 points become 2.5 knockout points
                // before the knockout price is computed; other markets divide by 1.
                var koPointDivider = Market.IsFxJpyMarket ? 100 : 1;
                var koPoint = points / koPointDivider;
                var koPrice = Calculator.ComputeKoPriceFromKoPoints(koPoint.Value, ParentTriggerPriceForEstimatedPnl.Value, IsStop);

                TriggerPrice = koPrice;
                return;
            }

            // Stops move in the +points direction for buys and the -points direction for sells,
            // and limits the opposite way. Example: parent at 11000 points with 50 points gives
            // ToPrice(11050) for a buy stop and ToPrice(10950) for a buy limit.
            var sign = IsStop ? 1 : -1;
            decimal price;
            if (IsBuy)
                price = Market.ToPrice(Market.ToPoints(ParentTriggerPriceForEstimatedPnl.GetValueOrDefault()) + sign * points.GetValueOrDefault());
            else
                price = Market.ToPrice(Market.ToPoints(ParentTriggerPriceForEstimatedPnl.GetValueOrDefault()) - sign * points.GetValueOrDefault());

            TriggerPrice = price;
        }
    }
}
