/*
 * Dialog model for creating or editing a price alert on one market. Loading starts when MarketId
 * is set from an Alert or from IAlertParameters: its setter marks the dialog busy and asks the
 * instrument service for the market model. The OnInformationLoaded callback then runs
 * Initialize(InstrumentViewModel), which fills in the price, price formatting and condition and
 * clears the busy flag. The condition depends on whether the entered price is above or below the
 * live bid or offer for the chosen direction. Submitting saves an Alert through the alert service.
 * It subscribes to the local-time event in the constructor and unsubscribes in OnClose.
 */
using SolnoTix;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel;
using System.Globalization;
using IxneDor.Core;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Time;
using SolnoTix.Enums;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Interfaces;
using IxneDor.Helpers;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    /// <summary>
    /// IDataErrorInfo supplies the per-field validation messages for the price and expiry date
    /// bindings. CanSubmit repeats those checks to enable or disable the submit command.
    /// </summary>
    public class AlertViewModel : PerformanceAsyncDialogViewModel, IDataErrorInfo
    {
        private const string ExpiryDateErrorKey = "DateTimePicker_EmptyDate_Message";
        private const string TitleKey = "Alert_Title";
        private const string SaveAlertFailedMessageKey = "AlertView_SaveAlertFailed";
        private const string AlertErrorTitleKey = "AlertView_ErrorTitle";
        internal const string AlertviewHigherKey = "AlertView_Higher";
        internal const string AlertviewLowerKey = "AlertView_Lower";

        private static readonly string PriceFormatInfoPropertyName = PropertyName.For<AlertViewModel>(p => p.PriceFormatInfo);
        private static readonly string SetAsDefaultPropertyName = PropertyName.For<AlertViewModel>(p => p.SetAsDefault);
        private static readonly string SoundFilePathPropertyName = PropertyName.For<AlertViewModel>(p => p.SoundFilePath);

        /// <summary>
        /// Price passed in by the caller. When set, it wins over the alert's stored price and over
        /// the mid price computed once the instrument has loaded.
        /// </summary>
        private decimal? _initializePrice;

        private readonly IInstrumentService _instrumentService;
        private readonly IBrandedAppInfoProvider _appInfoProvider;
        private readonly IPriceProvider _priceProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAlertService _alertService;
        private readonly IPropertyRegistry _propertyRegistry;

        public override ViewType ViewType
        {
            get
            {
                return TerminalDialogViews.Alert;
            }
        }

        public ItemModel<OrderDirection>[] Directions { get; private set; }

        private static readonly string DirectionsPropertyName = PropertyName.For<AlertViewModel>(p => p.Directions);

        public OrderDirection SelectedDirection
        {
            get { return _selectedDirection; }
            set
            {
                // PriceBinding is raised as well because its same-price error depends on the
                // direction: Buy compares against the offer and Sell against the bid.
                Set(ref _selectedDirection, value, SelectedDirectionPropertyName, PriceBindingPropertyName);
            }
        }

        private static readonly string SelectedDirectionPropertyName = PropertyName.For<AlertViewModel>(p => p.SelectedDirection);
        private OrderDirection _selectedDirection;

        public ItemModel<AlertExpiry>[] Applicabilities { get; private set; }

        private static readonly string ApplicabilitiesPropertyName = PropertyName.For<AlertViewModel>(p => p.Applicabilities);

        private bool _setAsDefault;

        public bool SetAsDefault
        {
            get { return _setAsDefault; }
            set
            {
                Set(ref _setAsDefault, value, SetAsDefaultPropertyName);
            }
        }

        private NumberFormatInfo _priceFormatInfo;

        public NumberFormatInfo PriceFormatInfo
        {
            get { return _priceFormatInfo; }
            private set
            {
                Set(ref _priceFormatInfo, value, PriceFormatInfoPropertyName);
            }
        }

        private static readonly string PriceSmallChangePropertyName = PropertyName.For<AlertViewModel>(p => p.PriceSmallChange);

        private decimal _priceSmallChange;

        public decimal PriceSmallChange
        {
            get { return _priceSmallChange; }
            private set
            {
                Set(ref _priceSmallChange, value, PriceSmallChangePropertyName);
            }
        }

        public decimal MinPrice
        {
            get { return 0; }
        }

        private static readonly string InstrumentPropertyName = PropertyName.For<AlertViewModel>(p => p.Instrument);

        private InstrumentViewModel _instrument;

        public InstrumentViewModel Instrument
        {
            get { return _instrument; }
            private set
            {
                Set(ref _instrument, value, SetTitle, InstrumentPropertyName);
            }
        }

        /// <summary>
        /// Stays 0 unless Initialize(Alert) copies an existing alert's id. The id is sent as-is in
        /// the saved Alert.
        /// </summary>
        private int _id;

        private int _marketId;

        private int MarketId
        {
            set
            {
                // An unchanged id starts no reload. Because the field starts at 0, setting a
                // market id of 0 starts no load either.
                if (_marketId == value)
                {
                    return;
                }

                _marketId = value;

                IsBusy = true;
                // Loading finishes in OnInformationLoaded on success. On failure it finishes in
                // OnError, which clears IsBusy again.
                _instrumentService.GetModel(value, OnInformationLoaded, OnError);
            }
        }

        private static readonly string PriceBindingPropertyName = PropertyName.For<AlertViewModel>(p => p.PriceBinding);

        private double? _priceBinding;

        public double? PriceBinding
        {
            get { return _priceBinding; }
            set
            {
                Set(ref _priceBinding, value, OnPriceBindingChanged, PriceBindingPropertyName);
            }
        }

        private AlertCriterion _condition = AlertCriterion.AtOrAbove;

        private AlertCriterion Condition
        {
            get { return _condition; }
            set
            {
                _condition = value;
                // ConditionText holds the localized wording for the criterion just chosen.
                ConditionText = GetString(value == AlertCriterion.AtOrAbove ? "AlertView_Higher" : "AlertView_Lower");
            }
        }

        internal static readonly string ConditionTtextPropertyName = PropertyName.For<AlertViewModel>(p => p.ConditionText);

        private string _conditionText;

        public string ConditionText
        {
            get { return _conditionText; }
            private set
            {
                Set(ref _conditionText, value, ConditionTtextPropertyName);
            }
        }

        private static readonly string SelectedApplicabilityPropertyName = PropertyName.For<AlertViewModel>(p => p.SelectedApplicability);

        private AlertExpiry _selectedApplicability;

        public AlertExpiry SelectedApplicability
        {
            get { return _selectedApplicability; }
            set
            {
                Set(ref _selectedApplicability, value, SelectedApplicabilityPropertyName);
                // The expiry date is only required for GoodTillDate. Raising ExpiryDate as well
                // makes bindings re-query its validation error, and OnValidityChanged re-checks
                // whether submit is allowed.
                Set(ref _isExpiryDateRequired, value == AlertExpiry.GoodTillDate, OnValidityChanged, IsExpiryDateRequiredPropertyName, ExpiryDatePropertyName);
            }
        }

        private static readonly string IsExpiryDateRequiredPropertyName = PropertyName.For<AlertViewModel>(p => p.IsExpiryDateRequired);

        private bool _isExpiryDateRequired;

        public bool IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        private static readonly string ExpiryDatePropertyName = PropertyName.For<AlertViewModel>(p => p.ExpiryDate);

        private DateTime? _expiryDate;

        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                Set(ref _expiryDate, value, OnValidityChanged, ExpiryDatePropertyName);
            }
        }

        public string Comment { get; set; }

        private string _soundFilePath;

        public string SoundFilePath
        {
            get { return _soundFilePath; }
            set
            {
                Set(ref _soundFilePath, value, SoundFilePathPropertyName);
            }
        }

        private SoundPropertyModel SoundProperties
        {
            get
            {
                return _propertyRegistry.Properties.GlobalSettings.Sounds;
            }
        }

        private PriceViewModel CurrentPriceModel
        {
            // Any direction other than Sell reads the offer side. Sell reads the bid side.
            get { return SelectedDirection != OrderDirection.Sell ? Instrument.MarketPrice.OfferModel : Instrument.MarketPrice.BidModel; }
        }

        private static readonly string RealPriceValuePropertyName = PropertyName.For<AlertViewModel>(p => p.RealPriceValue);

        private decimal RealPrice
        {
            get { return CurrentPriceModel.Price; }
        }

        public string RealPriceValue
        {
            get { return CurrentPriceModel.PriceValue; }
        }

        private bool IsExpiryDateValid
        {
            get
            {
                // Outside GoodTillDate, or when no date is required, any ExpiryDate (including
                // null) counts as valid.
                if (IsExpiryDateRequired && SelectedApplicability == AlertExpiry.GoodTillDate)
                {
                    return SelectedApplicability == AlertExpiry.GoodTillDate && ExpiryDate.HasValue;
                }

                return true;
            }
        }

        private static readonly string CommentDescriptionPropertyName = PropertyName.For<AlertViewModel>(p => p.CommentDescription);

        public string CommentDescription
        {
            // The localized description text is given the branded application title.
            get { return GetString("Alert_CommentDescription", _appInfoProvider.Configuration.Title); }
        }

        public AlertViewModel(ILocalizationRegistry localizationRegistry, IAlertService alertService, IPriceProvider priceProvider, IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry, IInstrumentService instrumentService, ITerminalMessageVisitor terminalMessageVisitor, [NotNull] IBrandedAppInfoProvider appInfoProvider, IPerformanceService performanceService) : base(localizationRegistry, eventAggregator, terminalMessageVisitor, performanceService)
        {
            if (alertService == null)
            {
                throw new ArgumentNullException("alertService");
            }

            if (priceProvider == null)
            {
                throw new ArgumentNullException("priceProvider");
            }

            if (appInfoProvider == null)
            {
                throw new ArgumentNullException("appInfoProvider");
            }

            _priceProvider = priceProvider;
            _eventAggregator = eventAggregator;
            _alertService = alertService;
            _propertyRegistry = propertyRegistry;
            _instrumentService = instrumentService;
            _appInfoProvider = appInfoProvider;
            // The selection lists are built before the defaults are assigned. Those defaults are
            // written straight to the fields, so no change notifications fire and
            // _isExpiryDateRequired stays false for the initial GoodTillCancelled.
            SetData();
            _selectedApplicability = AlertExpiry.GoodTillCancelled;
            _selectedDirection = OrderDirection.Buy;
            Comment = string.Empty;
            SoundFilePath = string.Empty;

            // The initial empty value is replaced with the globally configured alert sound.
            SoundFilePath = SoundProperties.Alert;

            // The handler is marshalled to the UI thread because it raises property changes used
            // by bindings.
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChangedEvent, ThreadOption.UIThread);
        }

        private void SetData()
        {
            Applicabilities = GetTypedModels<AlertExpiry>();
            Directions = GetTypedModels<OrderDirection>();
        }

        public void Initialize(Alert info)
        {
            _id = info.Id;
            // Setting MarketId first starts the instrument load. The rest of the fields are then
            // filled from the alert while the load is pending.
            MarketId = info.MarketId;
            SelectedDirection = info.Direction;
            // The stored price is used unless Initialize(Alert, decimal) supplied one first.
            SetPrice(_initializePrice ?? info.Price);
            SelectedApplicability = info.Applicability;
            ExpiryDate = info.ExpiryDateTimeUTC;
            Comment = info.Comment;
            SoundFilePath = info.SoundFilePath;
        }

        public void Initialize(Alert alert, decimal price)
        {
            // The override is stored before delegating so that both Initialize(Alert) and the
            // later Initialize(InstrumentViewModel) use it.
            _initializePrice = price;

            Initialize(alert);
        }

        public void Initialize(InstrumentViewModel instrument)
        {
            Instrument = instrument;
            instrument.Subscribe(this);
            var market = instrument.Market;      
            
            if (_initializePrice.HasValue)
            {
                // An explicit initial price is rounded to the market's precision once the market
                // is known.
                SetPrice(market.RoundPrice(_initializePrice.Value));
            }
            else if (!PriceBinding.HasValue)
            {
                var price = _priceProvider.GetPrice(Instrument.MarketId);
                // With no prior price, the default is the mid price. Example: bid 1.1000 and offer
                // 1.1002 give 1.1001. If the provider returns null, the price is 0.
                SetPrice(price == null ? 0 : (price.Bid + price.Offer) / 2);
            }

            PriceFormatInfo = DataFormatter.GetNumberFormat(market.PriceDecimalPlaces);
            // The spinner step is derived from the market's decimal places.
            PriceSmallChange = market.PriceDecimalPlaces.ToPipSize();
            IsBusy = false;
            // The condition is computed here because SetCondition does nothing until Instrument is
            // set.
            SetCondition();
            Instrument.DataChanged += DataChanged;
        }

        private void DataChanged(object sender, EventArgs e)
        {
            // Instrument data changes can move RealPrice, which CanSubmit compares against the
            // entered price.
            SubmitCommand.RaiseCanExecuteChanged();
        }

        public void Initialize(IAlertParameters instrument)
        {
            // Only the price is kept here. Setting MarketId starts the load, and the rest happens
            // in Initialize(InstrumentViewModel).
            _initializePrice = instrument.InitialPrice;
            MarketId = instrument.MarketId;
        }

        public override void OnClose()
        {
            base.OnClose();

            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChangedEvent);
            // Do runs the unsubscribe only when Instrument is not null, so closing before the load
            // finished is handled.
            Instrument.Do(e => e.Unsubscribe(this));
            if (Instrument != null)
            {
                Instrument.DataChanged -= DataChanged;
            }
        }

        protected override bool CanSubmit()
        {
            // Submit needs a non-negative price that differs from the current bid or offer for the
            // direction, plus a valid expiry. Example: buying with offer 1.2500 and entered 1.2500
            // keeps submit disabled.
            return base.CanSubmit() && PriceBinding.HasValue && PriceBinding.Value >= 0 && RealPrice != (decimal)PriceBinding.Value && IsExpiryDateValid;
        }

        protected override void OnSubmit()
        {
            base.OnSubmit();

            if (!PriceBinding.HasValue)
            {
                return;
            }

            var price = (decimal)PriceBinding.Value;

            IsBusy = true;
            // Condition was last set by SetCondition from the live price. Id is 0 for an alert
            // that was not loaded from an existing one.
            _alertService.Save(new Alert
            {
                Comment = Comment,
                ConditionType = Condition,
                MarketName = Instrument.Name,
                Id = _id,
                Direction = SelectedDirection,
                MarketId = Instrument.MarketId,
                Price = price,
                SoundFilePath = SoundFilePath,
                Applicability = SelectedApplicability,
                ExpiryDateTimeUTC = ExpiryDate
            }, OnAlertSaved, OnAlertFailed);
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            SetData();
            SetTitle();
            // Selections are re-raised so bound controls pick up the rebuilt item lists with their
            // new text.
            OnPropertyChanged(ApplicabilitiesPropertyName, DirectionsPropertyName,
                SelectedApplicabilityPropertyName, SelectedDirectionPropertyName,
                ErrorTitleTextPropertyName, CommentDescriptionPropertyName);

            if (string.IsNullOrEmpty(ErrorText))
            {
                return;
            }

            // Any shown error is cleared and replaced by the save-failure message in the new
            // language.
            ErrorText = null;
            ShowError(GetString(SaveAlertFailedMessageKey));
        }

        protected override string ErrorTitleKey
        {
            get { return AlertErrorTitleKey; }
        }

        private void OnAlertFailed()
        {
            ShowError(GetString(SaveAlertFailedMessageKey));
        }

        private void OnAlertSaved()
        {
            if (SetAsDefault)
            {
                // The chosen sound becomes the global default only after the save succeeds and
                // only when the user asked for it.
                SoundProperties.Alert = SoundFilePath;
            }

            // Setting DialogResult to true closes the dialog as successful.
            DialogResult = true;
        }

        private void SetPrice(decimal value)
        {
            // Negative input is clamped to MinPrice (0). For example, -5 becomes 0. The value is
            // then converted to double for the binding.
            PriceBinding = (double)(value < MinPrice ? MinPrice : value);
        }

        private void OnPriceBindingChanged()
        {
            // A new price can change both whether submit is allowed and the above/below condition.
            OnValidityChanged();
            SetCondition();
        }

        private void OnLocalTimeChangedEvent(DateTime obj)
        {
            SetCondition();
            // On each local-time event the condition is recomputed and the displayed live price
            // refreshed.
            OnPropertyChanged(RealPriceValuePropertyName);
        }

        private void SetCondition()
        {
            if (PriceBinding.HasValue && Instrument != null)
            {
                // Example: live 1.2000 and entered 1.2100 give AtOrAbove, while entered 1.1900
                // gives AtOrBelow. An equal price gives AtOrBelow, although CanSubmit blocks that
                // case.
                Condition = RealPrice < (decimal)PriceBinding.Value ? AlertCriterion.AtOrAbove : AlertCriterion.AtOrBelow;
            }
        }

        private void SetTitle()
        {
            // Produces "<market name>: <localized title>", with an empty name before the
            // instrument is loaded.
            Title = Instrument.Return(e => e.Name, string.Empty) + ": " + GetString(TitleKey);
        }

        protected override void OnError([NotNull] ErrorDTO obj)
        {
            // Busy is cleared first so the dialog becomes usable again after a failed instrument
            // load.
            IsBusy = false;
            base.OnError(obj);
        }

        private void OnInformationLoaded(InstrumentViewModel instrumentViewModel)
        {
            Initialize(instrumentViewModel);
        }

        private void OnValidityChanged()
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        #region IDataErrorInfo implementation

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (columnName == PriceBindingPropertyName)
                {
                    // No price gives the empty-rate error. A price equal to the live bid or offer
                    // gives the same-price error. Otherwise there is no error.
                    return PriceBinding.HasValue 
                      ? RealPrice == (decimal)PriceBinding.Value ? GetString("AlertView_PriceTheSame") : null
                      : GetString("MarketOrder_AttachedOrder_RateEmpty_Error");
                }

                return columnName == ExpiryDatePropertyName && !IsExpiryDateValid ? GetString(ExpiryDateErrorKey) : null;
            }
        }

        string IDataErrorInfo.Error
        {
            // There is no object-level error. Validation is reported per property only.
            get { return null; }
        }

        #endregion
    }
}
