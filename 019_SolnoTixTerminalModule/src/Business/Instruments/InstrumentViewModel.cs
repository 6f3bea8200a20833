/*
 * Presents one market instrument: the market's static data, a live price and status, an editable
 * trade amount and a set of trade and tool commands. Prices reach it by push through Update or by
 * pull through RefreshPrice. Each non-null price enables the instrument, updates MarketPrice and
 * the status, and notifies weakly held DataChanged listeners. The amount lives in an injected
 * QuantityViewModel, and IDataErrorInfo validates it against the market's minimum and maximum
 * size. The nested command classes forward to shared order and instrument commands, passing this
 * instance or order parameters built from it. The constructor's order matters because several
 * setters format values or raise command notifications.
 */
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Extensions;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using GALVENO.UI.Interfaces;
using Subscription = SolnoTix.Services.Markets.PriceSubscription.Subscription;

namespace SolnoTix.TerminalModule.Business.Instruments
{
    public sealed class InstrumentViewModel : ViewModelBase, IDataErrorInfo, IInstrumentViewModel, IDisposable
    {
        /// <summary>
        /// The status enum name is appended to form a localization key, so Normal becomes
        /// "Instrument_MarketStatus_Normal".
        /// </summary>
        private const string MarketStatusPrefix = "Instrument_MarketStatus_";
        private const string AmountEmptyErrorKey = "MarketOrder_AmountEmpty_Error";
        private const string AmountOutOfRangeKey = "OrderEntry_Amount_OutOfRange";
        private readonly IPriceSubscriptionService _priceSubscriptionManager;
        private readonly ISession _session;
        private readonly IPriceProvider _priceProvider;
        private readonly IDataFormatter _dataFormatter;
        /// <summary>
        /// This list starts null and is passed by ref to the weak handler manager when a handler is
        /// added.
        /// </summary>
        private System.Collections.Generic.List<WeakEventHandler> _dataChangedHandlers;
        private DateTime? _expiryUtc;
        private string _expiryUtcValue;
        private CultureInfo _culture;
        private bool _isEnabled;
        private ItemModel<decimal>[] _defaultTradeAmounts;
        private ItemModel<decimal> _selectedTradeAmount;
        /// <summary>
        /// The status starts as Unknown, which GetMarketStatusName maps to an empty name.
        /// </summary>
        private MarketStatusSummary _marketStatus = MarketStatusSummary.Unknown;
        private string _marketStatusName;
        private MarketPrice _marketPrice;

        public IInstrumentCommands InstrumentCommands { get; }
        public ApiMarketInformationDTO Market { get; }
        public bool AllowRollover => Market.AllowRollover;
        public NumberFormatInfo AmountFormatInfo => _dataFormatter.GetAmountEditFormat(Market.ProductType);
        public string AmountDisplayFormatString => _dataFormatter.GetAmountDisplayFormatString(Market.ProductType);
        public string AmountEditFormatString => _dataFormatter.GetAmountEditFormatString(Market.ProductType);

        public decimal AmountIncrement => Market.AmountIncrement;
        public decimal MinAmount => Market.DefaultMinSize;
        /// <summary>
        /// A null MaxSize means there is no upper bound, so in practice validation checks only the
        /// minimum.
        /// </summary>
        public decimal MaxAmount => Market.MaxSize ?? decimal.MaxValue;

        public int DecimalPlaces => Market.PriceDecimalPlaces;
        public decimal AmountDefaultValue => Market.AmountDefaultValue;

        public int MarketId => Market.MarketId;
        public string Name => Market.Name;
        /// <summary>
        /// Conditional trades are hidden for cash equity trading accounts and knockout markets. The
        /// value is re-announced whenever the market status changes.
        /// </summary>
        public bool CanShowConditionalTrade => !_session.ActiveClientAccount.IsCashEquitiesAccount(_session.ActiveTradingAccount) && !Market.IsKnockout;

        public event EventHandler DataChanged
        {
            add
            {
                WeakEventHandlerManager.AddWeakReferenceHandler(
                    ref _dataChangedHandlers,
                    value, 2);
            }
            remove
            {
                WeakEventHandlerManager.RemoveWeakReferenceHandler(
                    _dataChangedHandlers, value);
            }
        }
        public string KnockoutMarketName { get; set; }

        /// <summary>
        /// Falls back to the full name when the mobile short name is null or empty.
        /// </summary>
        public string ShortName => string.IsNullOrEmpty(Market.MobileShortName) ? Name : Market.MobileShortName;

        public DateTime? ExpiryUtc
        {
            get { return _expiryUtc; }
            private set
            {
                if (_expiryUtc != value)
                {
                    _expiryUtc = value;
                    OnPropertyChanged(nameof(ExpiryUtc));
                }

                // This runs on every assignment, even an unchanged one. Refresh relies on that,
                // assigning ExpiryUtc to itself to reformat the date for a new culture. "d" is the
                // short date pattern, and null gives an empty string.
                ExpiryUtcValue = value != null ? _dataFormatter.FormatDate(value.Value, "d") : string.Empty;
            }
        }

        public string ExpiryUtcValue
        {
            get { return _expiryUtcValue; }
            private set { Set(ref _expiryUtcValue, value); }
        }


        public decimal? Amount
        {
            // The amount is stored only in QuantityModel. The setter writes it there and then
            // reformats AmountValue.
            get { return QuantityModel.Value; }
            set
            {
                QuantityModel.Value = value;
                SetAmountValue();
            }
        }

        public int? PriceTolerance { get; set; }

        public QuantityViewModel QuantityModel { get; private set; }

        /// <summary>
        /// This formatted text has a plain setter, so SetAmountValue raises its change notification
        /// itself.
        /// </summary>
        public string AmountValue { get; private set; }

        public CultureInfo Culture
        {
            get { return _culture; }
            // Every culture change triggers a full Refresh. The constructor writes _culture
            // directly instead, because Refresh iterates DefaultTradeAmounts, which is only
            // assigned at the end of the constructor.
            private set
            {
                Set(ref _culture, value);
                Refresh();
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value); }
        }

        public ItemModel<decimal>[] DefaultTradeAmounts
        {
            get { return _defaultTradeAmounts; }
            private set { Set(ref _defaultTradeAmounts, value); }
        }

        public ItemModel<decimal> SelectedTradeAmount
        {
            get { return _selectedTradeAmount; }
            set
            {
                Set(ref _selectedTradeAmount, value);
                // A null selection leaves the amount as it is.
                if (value != null)
                    Amount = value.Value;
            }
        }


        public bool IsMarketStatusNormal => MarketStatus == MarketStatusSummary.Normal;

        public MarketStatusSummary MarketStatus
        {
            get { return _marketStatus; }
            private set
            {
                // When Set reports a change, the callback refreshes the command states and the
                // cached name, and then the properties derived from the status are announced.
                if (Set(ref _marketStatus, value, OnMarketStatusChanged))
                    OnPropertyChanged(nameof(IsMarketStatusNormal), nameof(MarketStatusName), nameof(CanShowConditionalTrade));
            }
        }

        /// <summary>
        /// This cached value is recomputed by SetMarketStatusName. Its change notification comes
        /// from the MarketStatus setter and from Refresh.
        /// </summary>
        public string MarketStatusName => _marketStatusName;

        public MarketPrice MarketPrice
        {
            get { return _marketPrice; }
            private set { Set(ref _marketPrice, value); }
        }

        /// <summary>
        /// The explicit interface member exposes the same MarketPrice instance through its
        /// interface type.
        /// </summary>
        IMarketPrice IInstrumentViewModel.MarketPrice => _marketPrice;

        public ICommandBase OpenWatchlistsToAddCommand { get; private set; }
        public ICommandBase OpenChartCommand { get; private set; }
        public ICommandBase ShowInfoCommand { get; private set; }
        public ICommandBase OpenNewsCommand { get; private set; }

        public AnalyticsInstrumentCommand AddAlertCommand { get; private set; }

        public ICommandBase BuyMarketCommand { get; private set; }
        public ICommandBase SellMarketCommand { get; private set; }
        public ICommandBase BuyConditionalCommand { get; private set; }
        public AnalyticsInstrumentCommand SellConditionalCommand { get; }
        public AnalyticsInstrumentCommand SellOcoCommand { get; }
        public AnalyticsInstrumentCommand BuyOcoCommand { get; }

        /// <summary>
        /// This is evaluated through CanExecute on each read. OnServerSettingsChanged re-announces
        /// it when availability may have changed.
        /// </summary>
        public bool IsNewsVisible => InstrumentCommands.OpenNewsCommand.CanExecute(new MarketOrderParameters(this));
        public bool IsShowInfoVisible => InstrumentCommands.ShowInfoCommand.CanExecute(this);

        public InstrumentViewModel(ILocalizationRegistry localizationRegistry,
            IPriceProvider priceProvider,
            IPropertyRegistry propertyRegistry,
            IDataFormatter dataFormatter,
            ApiMarketInformationDTO market,
            IOrderCommands orderCommands,
            IInstrumentCommands instrumentCommands,
            QuantityViewModel quantityViewModel,
            IPriceSubscriptionService priceSubscriptionManager,
            ISession session)
            : base(localizationRegistry)
        {
            _dataFormatter = dataFormatter;
            InstrumentCommands = instrumentCommands;

            // The price object is initialized from the constructor argument, because the Market
            // property is not assigned until the next step.
            MarketPrice = new MarketPrice();
            MarketPrice.Initialize(dataFormatter, market);

            Market = market;
            ExpiryUtc = market.ExpiryUtc;

            // These commands must exist before MarketStatus is assigned below, because the status
            // setter's callback calls BuyMarketCommand.RaiseCanExecuteChanged.
            BuyMarketCommand = new AnalyticsInstrumentCommand(this, orderCommands.BuyMarketCommand);
            BuyConditionalCommand = new AnalyticsInstrumentCommand(this, orderCommands.BuyConditionalCommand);
            BuyOcoCommand = new AnalyticsInstrumentCommand(this, orderCommands.BuyOcoCommand);
            SellMarketCommand = new AnalyticsInstrumentCommand(this, orderCommands.SellMarketCommand);
            SellConditionalCommand = new AnalyticsInstrumentCommand(this, orderCommands.SellConditionalCommand);
            SellOcoCommand = new AnalyticsInstrumentCommand(this, orderCommands.SellOcoCommand);

            // The backing field is assigned directly so the Culture setter does not run Refresh
            // before DefaultTradeAmounts exists.
            _culture = localizationRegistry.CurrentProvider.Culture;
            MarketStatus = priceProvider.GetStatusSummary(market.MarketId);
            QuantityModel = quantityViewModel;
            _priceSubscriptionManager = priceSubscriptionManager;
            _session = session;
            QuantityModel.SetMarket(market);
            QuantityModel.Value = market.AmountDefaultValue;

            // The handler is attached after the default value is seeded, and the initial text is
            // formatted explicitly on the next line.
            QuantityModel.AmountChanged += QuantityModel_AmountChanged;
            SetAmountValue();
            // The provider must be stored before SetLatestPrice reads it. A cached price enables
            // the instrument right away.
            this._priceProvider = priceProvider;
            SetLatestPrice();

            OpenChartCommand = new AnalyticsInstrumentCommand(this, InstrumentCommands.OpenChartCommand);
            OpenWatchlistsToAddCommand = new InstrumentCommand(this, InstrumentCommands.OpenWatchlistsToAddCommand);
            ShowInfoCommand = new InstrumentCommand(this, InstrumentCommands.ShowInfoCommand);
            OpenNewsCommand = new AnalyticsInstrumentCommand(this, InstrumentCommands.OpenNewsCommand);
            AddAlertCommand = new AnalyticsInstrumentCommand(this, InstrumentCommands.AddAlertCommand);

            // The defaults are built last, with no preselected value, so SelectedTradeAmount stays
            // null.
            SetDefaultAmounts(propertyRegistry.GetDefaultTradeAmounts(Market));
        }

        /// <summary>
        /// The Culture setter already runs Refresh. The status name and amount text are then
        /// rebuilt in the new language before the base handler runs.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            Culture = LocalizationRegistry.CurrentProvider.Culture;

            SetMarketStatusName();
            SetAmountValue();

            base.OnLocalizationChangedEvent(obj);
        }

        /// <summary>
        /// Subscriptions are keyed by this market's id and the listener object, and Unsubscribe
        /// must pass the same listener.
        /// </summary>
        public Subscription Subscribe(object listener)
        {
            return _priceSubscriptionManager.Subscribe(MarketId, listener);
        }

        public void Unsubscribe(object listener)
        {
            _priceSubscriptionManager.Unsubscribe(MarketId, listener);
        }

        /// <summary>
        /// The wrapper commands are destroyed so they drop their references to this model and to
        /// the shared commands. The properties are then nulled, and finally the handler is detached
        /// from the quantity model.
        /// </summary>
        public void Dispose()
        {
            OnClose();

            ((InstrumentCommandBase)OpenChartCommand).Destroy();
            ((InstrumentCommandBase)OpenWatchlistsToAddCommand).Destroy();
            ((InstrumentCommandBase)ShowInfoCommand).Destroy();
            ((InstrumentCommandBase)OpenNewsCommand).Destroy();
            AddAlertCommand.Destroy();
            ((InstrumentCommandBase)BuyMarketCommand).Destroy();
            ((InstrumentCommandBase)SellMarketCommand).Destroy();
            ((InstrumentCommandBase)BuyConditionalCommand).Destroy();
            OpenChartCommand = null;
            OpenWatchlistsToAddCommand = null;
            ShowInfoCommand = null;
            OpenNewsCommand = null;
            AddAlertCommand = null;
            BuyMarketCommand = null;
            SellMarketCommand = null;
            BuyConditionalCommand = null;

            QuantityModel.OnClose();
            QuantityModel.AmountChanged -= QuantityModel_AmountChanged;
            QuantityModel = null;
        }

        private void OnMarketStatusChanged()
        {
            BuyMarketCommand.RaiseCanExecuteChanged();
            SellMarketCommand?.RaiseCanExecuteChanged();

            SetMarketStatusName();
        }

        private void SetMarketStatusName()
        {
            _marketStatusName = GetMarketStatusName(MarketStatus);
        }

        /// <summary>
        /// Changes that start in the quantity model are reformatted here, and Amount is announced
        /// so bindings read the new value.
        /// </summary>
        private void QuantityModel_AmountChanged(object sender, EventArgs e)
        {
            SetAmountValue();
            OnPropertyChanged(nameof(Amount));
        }

        private void SetAmountValue()
        {
            // A null amount shows as empty text.
            AmountValue = Amount != null ? _dataFormatter.FormatAmount(Amount.Value) : string.Empty;
            OnPropertyChanged(nameof(AmountValue));
        }

        public override string ToString()
        {
            return Name;
        }
        public void RefreshPrice()
        {
            // A null price from the provider is ignored by Update.
            Update(_priceProvider.GetPrice(MarketId));
        }
        public void Update(PriceDTO price)
        {
            // Until the first non-null price arrives, IsEnabled keeps its default of false.
            if (price == null)
                return;

            IsEnabled = true;
            MarketPrice.Update(price);
            MarketStatus = price.StatusSummary;

            // Weak listeners are notified only after both the price and the status are up to date.
            OnDataChanged();
        }

        public void Refresh()
        {
            // Assigning the property to itself re-runs its setter, which reformats ExpiryUtcValue
            // with the current culture.
            ExpiryUtc = ExpiryUtc;
            SetMarketStatusName();

            // The existing items are relabelled in place rather than rebuilt, so
            // SelectedTradeAmount still refers to an item in the list.
            DefaultTradeAmounts.ForEach(e => { e.Name = _dataFormatter.FormatAmount(e.Value); });
            OnPropertyChanged(nameof(AmountFormatInfo));
            OnPropertyChanged(nameof(MarketStatusName));

            OnDataChanged();
        }

        public void OnServerSettingsChanged()
        {
            OnPropertyChanged(nameof(IsShowInfoVisible));
            OnPropertyChanged(nameof(IsNewsVisible));
        }

        /// <summary>
        /// This replaces the list without choosing a selection, and SelectedTradeAmount is left
        /// unchanged.
        /// </summary>
        public void SetDefaultAmounts(decimal[] defaultTradeAmounts)
        {
            InitializeDefaultAmounts(defaultTradeAmounts, null);
        }

        public void OnGlobalSettingsChangedEvent()
        {
            MarketPrice?.OnGlobalSettingsChange();
        }

        private void OnDataChanged()
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _dataChangedHandlers);
        }

        private string GetMarketStatusName(MarketStatusSummary value)
        {
            // Unknown, or a value for which IsExists returns false, gives an empty name instead of
            // a lookup.
            if (value == MarketStatusSummary.Unknown || !value.IsExists())
                return string.Empty;

            return GetString(MarketStatusPrefix + value);
        }       

        private void InitializeDefaultAmounts(System.Collections.Generic.IEnumerable<decimal> defaultTradeAmounts, decimal? selectedValue)
        {
            DefaultTradeAmounts = defaultTradeAmounts.Select(CreateAmountModel).ToArray();

            if (selectedValue.HasValue)
                SelectedTradeAmount = DefaultTradeAmounts.FirstOrDefault(p => p.Value == selectedValue.Value);
        }

        private ItemModel<decimal> CreateAmountModel(decimal item)
        {
            return new ItemModel<decimal>(_dataFormatter.FormatAmount(item), item);
        }        
        private void SetLatestPrice()
        {
            var price = _priceProvider.GetPrice(MarketId);
            if (price != null)
                Update(price);
        }

        #region IDataErrorInfo

        public string this[string columnName]
        {
            get
            {
                // Only "Amount" is validated, and every other column returns an empty string. For
                // example, with DefaultMinSize 1 and no MaxSize, the upper bound is
                // decimal.MaxValue. In that case 0.5 gives the out-of-range message, null gives
                // the empty-amount message, and 3 is valid.
                if (columnName == "Amount")
                {
                    if (!Amount.HasValue)
                        return GetString(AmountEmptyErrorKey);

                    if (Amount < MinAmount || Amount > MaxAmount)
                        return GetString(AmountOutOfRangeKey);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Null means there is no object-level error; errors are reported only per column.
        /// </summary>
        public string Error => null;

        #endregion

        #region Commands

        /// <summary>
        /// This base class wraps a shared command and replaces the parameter with one built from
        /// the model. After Destroy, CanExecute returns false and Execute does nothing, because the
        /// wrapped command is null.
        /// </summary>
        public abstract class InstrumentCommandBase : DelegateCommandBase
        {
            protected InstrumentViewModel Model { get; set; }
            private ICommand _command;

            protected InstrumentCommandBase(InstrumentViewModel model, ICommand command)
            {
                Model = model;
                _command = command;
            }

            public override void Execute(object parameter)
            {
                _command?.Execute(CreateParameter(parameter));
            }

            public override bool CanExecute(object parameter)
            {
                return _command?.CanExecute(CreateParameter(parameter)) ?? false;
            }

            public void Destroy()
            {
                Model = null;
                _command = null;
            }

            protected abstract object CreateParameter(object parameter);
        }

        public class InstrumentCommand : InstrumentCommandBase
        {
            public InstrumentCommand(InstrumentViewModel model, ICommand command)
                : base(model, command)
            {
            }

            /// <summary>
            /// The incoming parameter is ignored, and the view model itself is passed on.
            /// </summary>
            protected override object CreateParameter(object parameter)
            {
                return Model;
            }
        }

        public class AnalyticsInstrumentCommand : InstrumentCommandBase
        {
            public AnalyticsInstrumentCommand(InstrumentViewModel model, ICommand command) : base(model, command)
            {
            }

            protected override object CreateParameter(object parameter)
            {
                // A null parameter gives parameters without an origin. Any other value must be an
                // Origin, or the cast throws InvalidCastException.
                return parameter == null ? new MarketOrderParameters(Model) : new MarketOrderParameters(Model, (Origin)parameter);
            }
        }
        #endregion
    }
}
