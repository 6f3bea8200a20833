/*
 * Edits or creates a price alert for one instrument. Each Initialize overload records the origin
 * and any preset price, and the overloads that take a market id load the instrument through
 * SetMarketAsync, which ends in Initialize(IInstrumentViewModel). That overload subscribes to the
 * instrument and seeds the price. The user's price lives in PriceBinding, and every change
 * re-checks whether submit is allowed and recomputes Condition by comparing it with the live offer
 * (for Buy) or bid (for Sell). Submitting builds an Alert from the current fields, saves it
 * through the alert service and closes with a true result. OnClose undoes the subscriptions to the
 * time event and the instrument.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using IxneDor.Helpers;
using GALVENO.Services.Time;
using SolnoTix.Services.Performance;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public sealed class AlertDialogViewModel : AdvancedAsyncDialogViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Resource keys for the localized validation, title and error strings looked up through
        /// GetString.
        /// </summary>
        private const string EmptyRateErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";
        private const string SamePriceErrorKey = "AlertView_PriceTheSame";
        private const string ExpiryDateErrorKey = "DateTimePicker_EmptyDate_Message";
        private const string TitleKey = "Alert_Title";
        private const string SaveAlertFailedMessageKey = "AlertView_SaveAlertFailed";
        private const string AlertErrorTitleKey = "AlertView_ErrorTitle";

        /// <summary>
        /// The two condition captions; which one ConditionText shows is chosen in the Condition
        /// setter.
        /// </summary>
        internal const string AlertviewHigherKey = "AlertView_Higher";
        internal const string AlertviewLowerKey = "AlertView_Lower";

        internal const string AlertCommentDescriptionKey = "Alert_CommentDescription";

        /// <summary>
        /// Id of the alert being edited, copied from the Alert passed to Initialize and written
        /// back on save.
        /// </summary>
        private int _id;
        /// <summary>
        /// Price preset by the caller; when set, it wins over both the alert's stored price and the
        /// live mid price.
        /// </summary>
        private decimal? _initializePrice;
        /// <summary>
        /// Where the dialog was opened from; it stays null until an Initialize overload that
        /// receives an origin runs.
        /// </summary>
        private Origin? _origin;
        private readonly IInstrumentService _instrumentService;
        private readonly IBrandedApplication _application;
        private readonly IDataFormatter _dataFormatter;
        private readonly ITimeService _timeService;
        private readonly IPriceProvider _priceProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAlertService _alertService;
        private readonly IPropertyRegistry _propertyRegistry;
        private OrderDirection _selectedDirection;
        private bool _setAsDefault;
        private NumberFormatInfo _priceFormatInfo;
        private decimal _priceSmallChange;
        private IInstrumentViewModel _instrument;
        private double? _priceBinding;
        /// <summary>
        /// Starts as AtOrAbove until SetCondition has both a price and an instrument to compare.
        /// </summary>
        private AlertCriterion _condition = AlertCriterion.AtOrAbove;
        private string _conditionText;
        private AlertExpiry _selectedApplicability;
        private bool _isExpiryDateRequired;
        private DateTime? _expiryDate;
        private string _soundFilePath;

        #region Properties

        /// <summary>
        /// Gets the view type.
        /// </summary>
        public override ViewType ViewType
        {
            get { return TerminalDialogViews.Alert; }
        }

        /// <summary>
        /// Gets an available directions.
        /// </summary>
        public ItemModel<OrderDirection>[] Directions { get; private set; }

        /// <summary>
        /// Gets or sets a selected direction.
        /// </summary>
        public OrderDirection SelectedDirection
        {
            get { return _selectedDirection; }
            set
            {
                // Only a real change of direction refreshes PriceBinding, because the comparison
                // price switches between offer and bid.
                if (Set(ref _selectedDirection, value))
                {
                    OnPropertyChanged(nameof(PriceBinding));
                }
            }
        }

        /// <summary>
        /// Gets an available applicabilities.
        /// </summary>
        public ItemModel<AlertExpiry>[] Applicabilities { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether to set as default.
        /// </summary>
        public bool SetAsDefault
        {
            get { return _setAsDefault; }
            set
            {
                Set(ref _setAsDefault, value);
            }
        }
        
        /// <summary>
        /// Gets the price format info.
        /// </summary>
        public NumberFormatInfo PriceFormatInfo
        {
            get { return _priceFormatInfo; }
            private set { Set(ref _priceFormatInfo, value); }
        }

        /// <summary>
        /// Gets the price small change.
        /// </summary>
        public decimal PriceSmallChange
        {
            get { return _priceSmallChange; }
            private set
            {
                Set(ref _priceSmallChange, value);
            }
        }

        /// <summary>
        /// Gets the price minimum possible.
        /// </summary>
        public static decimal MinPrice
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the instrument.
        /// </summary>
        public IInstrumentViewModel Instrument
        {
            get { return _instrument; }
            private set
            {
                // The title includes the instrument name, so it is rebuilt whenever the instrument
                // changes.
                Set(ref _instrument, value, SetTitle);
            }
        }

        /// <summary>
        /// Gets or sets the price binding.
        /// </summary>
        public double? PriceBinding
        {
            get { return _priceBinding; }
            set
            {
                // Each edit of the price re-validates submit and recomputes the condition.
                Set(ref _priceBinding, value, OnPriceBindingChanged);
            }
        }

        /// <summary>
        /// Not set directly by the user; it is derived from the price relation in SetCondition, and
        /// the setter also refreshes the localized caption.
        /// </summary>
        private AlertCriterion Condition
        {
            get { return _condition; }
            set
            {
                _condition = value;
                ConditionText = GetString(value == AlertCriterion.AtOrAbove ? AlertviewHigherKey : AlertviewLowerKey);
            }
        }

        /// <summary>
        /// Gets the condition text.
        /// </summary>
        public string ConditionText
        {
            get { return _conditionText; }
            private set
            {
                Set(ref _conditionText, value);
            }
        }
  
        /// <summary>
        /// Gets or sets the selected applicability.
        /// </summary>
        public AlertExpiry SelectedApplicability
        {
            get { return _selectedApplicability; }
            set
            {
                Set(ref _selectedApplicability, value);
                // The required flag follows the selection: only GoodTillDate needs a date. When
                // the flag flips, validity is re-checked and the date field is told to refresh its
                // error state.
                if (Set(ref _isExpiryDateRequired, value == AlertExpiry.GoodTillDate, OnValidityChanged))
                {
                    OnPropertyChanged(nameof(IsExpiryDateRequired), nameof(ExpiryDate));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the expiry date is required.
        /// </summary>
        public bool IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        /// <summary>
        /// Gets or sets the expiry date.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                Set(ref _expiryDate, value, OnValidityChanged);
            }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the sound file path.
        /// </summary>
        public string SoundFilePath
        {
            get { return _soundFilePath; }
            set { Set(ref _soundFilePath, value); }
        }

        private SoundPropertyModel SoundProperties
        {
            get
            {
                return _propertyRegistry.Properties.GlobalSettings.Sounds;
            }
        }

        /// <summary>
        /// Any direction other than Sell compares against the offer side, and Sell compares against
        /// the bid side.
        /// </summary>
        private PriceViewModel CurrentPriceModel
        {
            get
            {
                return SelectedDirection != OrderDirection.Sell
                    ? Instrument.MarketPrice.OfferModel
                    : Instrument.MarketPrice.BidModel;
            }
        }

        private decimal RealPrice
        {
            get
            {
                return CurrentPriceModel.Price;
            }
        }

        /// <summary>
        /// Gets the real price value.
        /// </summary>
        public string RealPriceValue
        {
            get
            {
                return CurrentPriceModel.PriceValue;
            }
        }

        /// <summary>
        /// When no date is required this is always valid, so GoodTillCancelled alerts never block
        /// on an empty date.
        /// </summary>
        private bool IsExpiryDateValid
        {
            get
            {
                if (IsExpiryDateRequired && SelectedApplicability == AlertExpiry.GoodTillDate)
                {
                    return SelectedApplicability == AlertExpiry.GoodTillDate && ExpiryDate.HasValue;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets a comment description.
        /// </summary>
        public string CommentDescription
        {
            get { return GetString(AlertCommentDescriptionKey, _application.Configuration.Title); }
        }

        protected override string ErrorTitleKey
        {
            get { return AlertErrorTitleKey; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the <see cref="AlertDialogViewModel"/> class.
        /// </summary>
        public AlertDialogViewModel(ILocalizationRegistry localizationRegistry,
            IAlertService alertService, IPriceProvider priceProvider,
            IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry,
            IInstrumentService instrumentService, IBrandedApplication application, PerformanceDialogViewModelAspect aspect,
            IDataFormatter dataFormatter, ITimeService timeService) : base(localizationRegistry, eventAggregator)
        {
            _priceProvider = priceProvider;
            _eventAggregator = eventAggregator;
            _alertService = alertService;
            _propertyRegistry = propertyRegistry;
            _instrumentService = instrumentService;
            _application = application;
            _dataFormatter = dataFormatter;
            _timeService = timeService;
            // SetData must run before the constructor returns, so that the direction and
            // applicability lists exist for binding.
            DialogMaxWidth = 400;
            SetData();
            // The backing fields are written directly so the setters' side effects do not run.
            // This keeps _isExpiryDateRequired false, which matches GoodTillCancelled.
            _selectedApplicability = AlertExpiry.GoodTillCancelled;
            _selectedDirection = OrderDirection.Buy;
            Comment = string.Empty;
            SoundFilePath = string.Empty;

            // The sound starts from the global alert sound setting. For an existing alert,
            // Initialize later replaces it with that alert's own path.
            SoundFilePath = SoundProperties.Alert;
            // Handled on the UI thread because the handler raises property changes. OnClose
            // removes this subscription.
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChangedEvent, ThreadOption.UIThread);
            // The performance aspect is attached last, after all fields are ready.
            With(aspect);
        }

        #endregion

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="info">The alert information.</param>
        /// <param name="origin">The origin.</param>
        public void Initialize(Alert info, Origin origin)
        {
            // SetMarketAsync is async void, so unless the instrument is already loaded, the lines
            // below run before it finishes. The price set here stays in place, and SetCondition
            // skips while Instrument is null.
            _origin = origin;
            _id = info.Id;
            SetMarketAsync(info.MarketId);
            SelectedDirection = info.Direction;
            // A caller-supplied price from the three-argument overload overrides the price stored
            // in the alert.
            SetPrice(_initializePrice ?? info.Price);
            SelectedApplicability = info.Applicability;
            ExpiryDate = info.ExpiryDateTimeUtc;
            Comment = info.Comment;
            SoundFilePath = info.SoundFilePath;
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        /// <param name="alert">The alert.</param>
        /// <param name="price">The price.</param>
        /// <param name="origin">The origin.</param>
        public void Initialize(Alert alert, decimal price, Origin origin)
        {
            // The price is stored before delegating so that both this Initialize chain and the
            // later instrument load use it.
            _initializePrice = price;
            Initialize(alert, origin);
        }

        /// <summary>
        /// Initializes the alert view.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        public void Initialize(IInstrumentViewModel instrument)
        {
            // Used as the divisor that averages bid and offer.
            const int priceAmount = 2;
            Instrument = instrument;
            // Subscribes this dialog to instrument updates; OnClose unsubscribes it.
            instrument.Subscribe(this);
            var market = instrument.Market;

            // Price selection order: a preset price, rounded to the market's precision, comes
            // first. Otherwise a price already set (for example from an edited alert) is kept.
            // Only when there is none is the mid price used.
            if (_initializePrice.HasValue)
            {
                SetPrice(market.RoundPrice(_initializePrice.Value));
            }
            else if (!PriceBinding.HasValue)
            {
                var marketPrice = _priceProvider.GetPrice(Instrument.Market.MarketId);
                // Example: bid 1.1000 and offer 1.1002 give (2.2002)/2 = 1.1001. If no price is
                // available, the lifted null makes the result null and the price falls back to 0.
                var centerPrice = (marketPrice?.Bid + marketPrice?.Offer) / priceAmount;
                SetPrice(centerPrice ?? 0);
            }

            // Now that Instrument is set, the condition can finally be computed for any price
            // assigned earlier.
            SetCondition();
            PriceFormatInfo = DataFormatter.GetNumberFormat(market.PriceDecimalPlaces);
            PriceSmallChange = PipsHelper.ToPipSize(market.PriceDecimalPlaces);
            // Ends the busy state that SetMarketAsync began, so submit can be enabled.
            IsBusy = false;
            // Live price ticks can make the entered price equal the real price, so submit
            // availability is re-evaluated on every instrument data change.
            Instrument.DataChanged += OnInstrumentDataChanged;
        }

        /// <summary>
        /// Initializes the alert view.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Initialize(IAlertParameters parameters)
        {
            _origin = parameters.Origin;
            _initializePrice = parameters.InitialPrice;
            // Loads the instrument by id; completion continues in
            // Initialize(IInstrumentViewModel), which applies the initial price stored above.
            SetMarketAsync(parameters.MarketId);
        }

        /// <summary>
        /// Initializes view model.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void Initialize(MarketOrderParameters parameters)
        {
            _origin = parameters.Origin;
            // The instrument is already loaded here, so this goes straight to the instrument
            // overload after recording the origin.
            Initialize(parameters.Instrument);
        }

        protected override IAnalytics GetOnSubmitAnalytics()
        {
            // Submit analytics need the origin. The instrument-only Initialize overload does not
            // set it, so a caller using that path alone reaches this exception.
            if (!_origin.HasValue)
            {
                throw new InvalidOperationException("Origin was not set!");
            }
            return new AlertAnalytics(_dataFormatter.ConvertToLocalTime(_timeService.UtcNow), Instrument.Name, SelectedDirection, SelectedApplicability, _origin.Value);
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChangedEvent);
            if (Instrument != null)
            {
                Instrument.Unsubscribe(this);
                Instrument.DataChanged -= OnInstrumentDataChanged;
            }
        }

        /// <summary>
        /// Determines whether the submit command can be execute.
        /// </summary>
        /// <returns><c>true</c> if can be execute.</returns>
        protected override bool CanSubmitCommand()
        {
            // Submit requires a non-busy dialog, a price of 0 or more, a price different from the
            // current real price, and a valid expiry. For example, buying with offer 1.2000 and an
            // entered price of 1.2000 keeps submit disabled.
            return base.CanSubmitCommand() && !IsBusy && PriceBinding.HasValue &&
                   PriceBinding.Value >= 0
                   && RealPrice != (decimal)PriceBinding &&
                   IsExpiryDateValid;
        }

        /// <summary>
        /// Submits the operation.
        /// </summary>
        protected override async Task OnSubmitCommand()
        {
            if (!PriceBinding.HasValue)
            {
                return;
            }

            // The value is captured before going busy. The double-to-decimal cast is what gets
            // saved as the alert price.
            var value = (decimal)PriceBinding.Value;
            IsBusy = true;
            try
            {
                var alert = new Alert
                {
                    Comment = Comment,
                    ConditionType = Condition,
                    MarketName = Instrument.Name,
                    Id = _id,
                    Direction = SelectedDirection,
                    MarketId = Instrument.MarketId,
                    Price = value,
                    SoundFilePath = SoundFilePath,
                    Applicability = SelectedApplicability,
                    ExpiryDateTimeUtc = ExpiryDate
                };

                await _alertService.Save(alert);
                // The chosen sound becomes the global default only after the save succeeds.
                if (SetAsDefault)
                {
                    SoundProperties.Alert = SoundFilePath;
                }
                // Setting a true result closes the dialog as successful; the busy flag is left set
                // on this path.
                DialogResult = true;
            }
            catch (Exception e)
            {
                // ShowError clears the busy flag, so the user can submit again after a failed save.
                Logger.Warning(e);
                ShowError(GetString(SaveAlertFailedMessageKey));
            }
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Rebuilds the localized lists, then raises property changes so the bound selections
            // and texts refresh in the new language.
            SetData();
            SetTitle();
            OnPropertyChanged(nameof(Applicabilities), nameof(Directions), nameof(SelectedApplicability),
                nameof(SelectedDirection), nameof(ErrorTitleText), nameof(CommentDescription));
            // A visible error is re-translated by replacing it with the save-failed message; with
            // no error shown, nothing is set.
            if (string.IsNullOrEmpty(ErrorText))
            {
                return;
            }
            ErrorText = GetString(SaveAlertFailedMessageKey);
        }

        private void OnInstrumentDataChanged(object sender, EventArgs e)
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        private void OnPriceBindingChanged()
        {
            OnValidityChanged();
            SetCondition();
        }

        /// <summary>
        /// After a local time change, the condition is recomputed and the displayed price text is
        /// refreshed.
        /// </summary>
        private void OnLocalTimeChangedEvent(DateTime obj)
        {
            SetCondition();
            OnPropertyChanged(nameof(RealPriceValue));
        }

        protected override void OnError(ErrorDTO obj)
        {
            // Clears busy before the base handling so submit can be enabled again after an error.
            IsBusy = false;
            base.OnError(obj);
        }

        private void OnValidityChanged()
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        private async void SetMarketAsync(int marketId)
        {
            // Skips reloading when the requested market is already shown, which also avoids
            // subscribing to the same instrument twice.
            if (Instrument?.MarketId == marketId)
            {
                return;
            }
            IsBusy = true;
            try
            {
                Initialize(await _instrumentService.GetModelAsync(marketId));
            }
            catch (Exception e)
            {
                // On a failed load the busy state is cleared and the error logged; the dialog
                // stays open without an instrument.
                IsBusy = false;
                Logger.Warning(e);
            }
        }

        private void SetPrice(decimal value)
        {
            // Negative prices are clamped to MinPrice: -3 becomes 0, while 1.25 stays 1.25.
            PriceBinding = value < MinPrice ? (double)MinPrice : (double)value;
        }

        private void SetCondition()
        {
            // Does nothing until both a price and an instrument exist.
            if (PriceBinding.HasValue && Instrument != null)
            {
                // Example: real price 100 and target 105 give AtOrAbove; target 95 gives
                // AtOrBelow. A target equal to 100 also gives AtOrBelow, although submit is
                // blocked in that case.
                Condition = RealPrice < (decimal)(PriceBinding.Value) ? AlertCriterion.AtOrAbove : AlertCriterion.AtOrBelow;
            }
        }

        private void SetData()
        {
            Applicabilities = GetTypedModels<AlertExpiry>();
            Directions = GetTypedModels<OrderDirection>();
        }

        private void SetTitle()
        {
            // With no instrument yet, the title begins with " : " followed by the localized title.
            Title = (Instrument?.Name ?? string.Empty) + " : " + GetString(TitleKey);
        }

        #region Implementation of IDataErrorInfo

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Only PriceBinding and ExpiryDate report errors; every other column is treated as
                // valid.
                switch (columnName)
                {
                    case nameof(PriceBinding):
                        // An empty price gives the empty-rate message, and a price equal to the
                        // real price gives the same-price message. These are the same checks
                        // CanSubmitCommand applies.
                        return !PriceBinding.HasValue
                            ? GetString(EmptyRateErrorKey)
                            : RealPrice == ((decimal)PriceBinding) ? GetString(SamePriceErrorKey) : null;
                    case nameof(ExpiryDate):
                        return IsExpiryDateValid ? null : GetString(ExpiryDateErrorKey);
                }
                return null;
            }
        }

        string IDataErrorInfo.Error
        {
            // No object-level error is reported; validation is per property only.
            get { return null; }
        }
        #endregion
    }
}
