/*
 * A view model for one market: it wraps the market's ApiMarketInformationDTO and tracks the traded
 * amount through a QuantityViewModel. It follows live price and status from IPriceProvider and
 * exposes buy, sell and instrument commands. The constructor gathers the latest price and the
 * default trade amounts, and later prices arrive through Update or RefreshPrice, which enable the
 * model, store price and status, and notify DataChanged listeners. A localization change sets
 * Culture, whose setter runs Refresh to reformat the expiry date, status name and preset amounts
 * in the new culture. Dispose detaches the quantity model and releases the wrapped commands,
 * leaving those properties null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.TradeOrigins;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Streaming.DataObjects;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class InstrumentViewModel : ViewModelBase, IDataErrorInfo, IInstrumentViewModel, IDisposable
    {
        #region Constants

        /// <summary>
        /// The key is this prefix plus the enum member name, so a status of Normal looks up
        /// "Instrument_MarketStatus_Normal" through GetString.
        /// </summary>
        private const string MarketStatusPrefix = "Instrument_MarketStatus_";

        private const string AmountEmptyErrorKey = "MarketOrder_AmountEmpty_Error";
        private const string AmountOutOfRangeKey = "OrderEntry_Amount_OutOfRange";

        #endregion

        #region Properties

        /// <summary>
        /// Property names are taken once from expressions, so the strings passed to change
        /// notifications follow any rename of the properties.
        /// </summary>
        private static readonly string AmountFormatInfoPropertyName = PropertyName.For<InstrumentViewModel>(p => p.AmountFormatInfo);
        private static readonly string CulturePropertyName = PropertyName.For<InstrumentViewModel>(p => p.Culture);
        private static readonly string IsEnabledPropertyName = PropertyName.For<InstrumentViewModel>(p => p.IsEnabled);
        private static readonly string AmountPropertyName = PropertyName.For<InstrumentViewModel>(p => p.Amount);
        private static readonly string AmountValuePropertyName = PropertyName.For<InstrumentViewModel>(p => p.AmountValue);
        private static readonly string DefaultTradeAmountsPropertyName = PropertyName.For<InstrumentViewModel>(p => p.DefaultTradeAmounts);
        private static readonly string SelectedTradeAmountPropertyName = PropertyName.For<InstrumentViewModel>(p => p.SelectedTradeAmount);
        private static readonly string ExpiryUtcValuePropertyName = PropertyName.For<InstrumentViewModel>(p => p.ExpiryUtcValue);
        private static readonly string ExpiryUtcPropertyName = PropertyName.For<InstrumentViewModel>(p => p.ExpiryUtc);

        private static readonly string IsMarketStatusNormalPropertyName = PropertyName.For<InstrumentViewModel>(p => p.IsMarketStatusNormal);
        private static readonly string MarketStatusPropertyName = PropertyName.For<InstrumentViewModel>(p => p.MarketStatus);

        private static readonly string IsNewsVisiblePropertyName = PropertyName.For<InstrumentViewModel>(p => p.IsNewsVisible);
        private static readonly string IsShowInfoVisiblePropertyName = PropertyName.For<InstrumentViewModel>(p => p.IsShowInfoVisible);

        #endregion

        #region Public properties

        private readonly IOrderCommands _orderCommands;
        private readonly IMarketsService _marketsService;

        public IInstrumentCommands InstrumentCommands { get; private set; }

        public ApiMarketInformationDTO Market { get; private set; }

        public bool AllowRollover
        {
            get
            {
                return Market.AllowRollover;
            }
        }

        private readonly IPriceProvider _priceProvider;
        private readonly IDataFormatter _dataFormatter;

        private List<WeakEventHandler> _dataChangedHandlers;

        public NumberFormatInfo AmountFormatInfo
        {
            get { return _dataFormatter.GetAmountFormat(Market); }
        }

        public decimal AmountIncrement
        {
            get { return Market.AmountIncrement; }
        }

        public decimal MinAmount
        {
            get { return Market.DefaultMinSize; }
        }
        public decimal MaxAmount
        {
            // A null MaxSize means the market has no upper limit, and decimal.MaxValue lets the
            // range check in the indexer pass every large amount.
            get { return Market.MaxSize ?? decimal.MaxValue; }
        }
        public int DecimalPlaces
        {
            get { return Market.PriceDecimalPlaces; }
        }
        public decimal AmountDefaultValue
        {
            get { return Market.AmountDefaultValue; }
        }

        public int MarketId
        {
            get { return Market.MarketId; }
        }
        public string Name
        {
            get { return Market.Name; }
        }
        public string ShortName
        {
            // An empty or null mobile short name falls back to the full Name.
            get { return string.IsNullOrEmpty(Market.MobileShortName) ? Name : Market.MobileShortName; }
        }
        private DateTime? _expiryUtc;
        public DateTime? ExpiryUtc
        {
            get
            {
                return _expiryUtc;
            }
            // ExpiryUtc is notified only when the date differs, but ExpiryUtcValue is always
            // reformatted, so assigning the same date again re-renders it in the current culture.
            private set
            {
                if (value != _expiryUtc)
                {
                    _expiryUtc = value;
                    OnPropertyChanged(ExpiryUtcPropertyName);
                }
                // "d" asks the formatter for the short date pattern, and a null expiry gives an
                // empty string.
                Set(ref this._expiryUtcValue, value.HasValue ? _dataFormatter.FormatDate(value.Value, "d") : string.Empty, ExpiryUtcValuePropertyName);
            }
        }

        private string _expiryUtcValue;
        public string ExpiryUtcValue
        {
            get { return _expiryUtcValue; }
        }

        /// <summary>
        /// The amount itself lives in QuantityModel. Setting it here refreshes the formatted
        /// AmountValue, while the Amount notification comes from QuantityModel_AmountChanged.
        /// </summary>
        public decimal? Amount
        {
            get { return QuantityModel.Value; }
            set
            {
                QuantityModel.Value = value;
                SetAmountValue();
            }
        }

        public QuantityViewModel QuantityModel { get; private set; }

        /// <summary>
        /// Holds the formatted Amount, or empty when Amount is null. Only SetAmountValue changes
        /// it, and that method raises the notification by hand.
        /// </summary>
        public string AmountValue { get; private set; }

        private CultureInfo _culture;
        public CultureInfo Culture
        {
            get { return _culture; }
            // Refresh runs on every assignment, even when Set finds the culture unchanged.
            private set
            {
                Set(ref _culture, value, CulturePropertyName);
                Refresh();
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value, IsEnabledPropertyName); }
        }

        private ItemModel<decimal>[] _defaultTradeAmounts;
        public ItemModel<decimal>[] DefaultTradeAmounts
        {
            get { return _defaultTradeAmounts; }
            private set { Set(ref _defaultTradeAmounts, value, DefaultTradeAmountsPropertyName); }
        }

        private ItemModel<decimal> _selectedTradeAmount;
        public ItemModel<decimal> SelectedTradeAmount
        {
            get { return _selectedTradeAmount; }
            // Picking a preset copies its value into Amount, while a null selection leaves the
            // current amount as it is.
            set
            {
                Set(ref this._selectedTradeAmount, value, SelectedTradeAmountPropertyName);
                if (value != null)
                {
                    Amount = value.Value;
                }
            }
        }

        /// <summary>
        /// Starts at None, so MarketStatusName stays empty and market orders see no normal status
        /// until a price arrives.
        /// </summary>
        private MarketStatusSummary _marketStatus = MarketStatusSummary.None;

        public bool IsMarketStatusNormal
        {
            get { return _marketStatus == MarketStatusSummary.Normal; }
        }

        public MarketStatusSummary MarketStatus
        {
            get { return _marketStatus; }
            private set
            {
                // The callback re-queries the market order commands and recomputes the status
                // name, and the extra names are notified because both derived properties read
                // _marketStatus.
                Set(ref _marketStatus, value, OnMarketStatusChanged, MarketStatusPropertyName, MarketStatusNamePropertyName, IsMarketStatusNormalPropertyName);
            }
        }

        private string _marketStatusName;
        /// <summary>
        /// Has no setter; SetMarketStatusName fills the backing field, and bindings learn of it
        /// through the notifications listed in the MarketStatus setter.
        /// </summary>
        public string MarketStatusName
        {
            get { return _marketStatusName; }
        }

        private static readonly string MarketStatusNamePropertyName = PropertyName.For<InstrumentViewModel>(p => p.MarketStatusName);
        private static readonly string MarketPricePropertyName = PropertyName.For<InstrumentViewModel>(p => p.MarketPrice);

        private MarketPrice _marketPrice;

        public MarketPrice MarketPrice
        {
            get { return _marketPrice; }
            private set { Set(ref _marketPrice, value, MarketPricePropertyName); }
        }

        public InstumentCommand OpenWatchlistsToAddCommand { get; private set; }
        public InstumentCommand OpenChartCommand { get; private set; }
        public InstumentCommand ShowInfoCommand { get; private set; }
        public InstumentCommand OpenNewsCommand { get; private set; }
        public InstumentCommand AddAlertCommand { get; private set; }

        public IDelegateCommand<TradeOrigin> BuyMarketCommand { get; private set; }
        public IDelegateCommand<TradeOrigin> SellMarketCommand { get; private set; }
        public IDelegateCommand<InstrumentViewModel> BuyConditionalCommand { get; private set; }
        public IDelegateCommand<InstrumentViewModel> SellConditionalCommand { get; private set; }
        public ICommand SellOcoCommand { get; private set; }
        public ICommand BuyOcoCommand { get; private set; }

        public bool IsNewsVisible
        {
            // Visibility follows whether the shared instrument command accepts this model, and
            // OnServerSettingsChanged prompts bindings to ask again.
            get { return InstrumentCommands.OpenNewsCommand.CanExecute(this); }
        }
        public bool IsShowInfoVisible
        {
            get { return InstrumentCommands.ShowInfoCommand.CanExecute(this); }
        }
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Only dataFormatter, market, localizationRegistry and priceProvider are checked for null;
        /// the other dependencies are used as given.
        /// </summary>
        public InstrumentViewModel(ILocalizationRegistry localizationRegistry, IPriceProvider priceProvider, SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry propertyRegistry, IDataFormatter dataFormatter, ApiMarketInformationDTO market, IOrderCommands orderCommands, IEventAggregator eventAggregator, IInstrumentCommands instrumentCommands, IMarketsService marketsService)
            : base(localizationRegistry, null)
        {
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }
            if (market == null)
            {
                throw new ArgumentNullException("market");
            }
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }
            if (priceProvider == null)
            {
                throw new ArgumentNullException("priceProvider");
            }
            this._dataFormatter = dataFormatter;
            _orderCommands = orderCommands;
            InstrumentCommands = instrumentCommands;
            _marketsService = marketsService;
            MarketPrice = new MarketPrice();
            // MarketPrice gets the formatter and market before any price update reaches it through
            // SetLatestPrice.
            MarketPrice.Initialize(dataFormatter, market);

            Market = market;
            // The ExpiryUtc setter formats through _dataFormatter, so it must follow the
            // assignment of that field.
            ExpiryUtc = market.ExpiryUtc;

            BuyMarketCommand = new DelegateCommandEx<TradeOrigin>(OnBuyMarketCommand, CanBuyMarketCommand);
            SellMarketCommand = new DelegateCommandEx<TradeOrigin>(OnSellMarketCommand, CanSellMarketCommand);
            SellConditionalCommand = orderCommands.SellConditionalCommand;
            BuyConditionalCommand = orderCommands.BuyConditionalCommand;
            BuyOcoCommand = orderCommands.BuyOcoCommand;
            SellOcoCommand = orderCommands.SellOcoCommand;

            // Assigns the field directly so the Culture setter's Refresh does not run before
            // DefaultTradeAmounts exists.
            _culture = localizationRegistry.CurrentProvider.Culture;
            // The MarketStatus setter raises CanExecuteChanged on the buy and sell commands, so
            // those commands have to be created first.
            MarketStatus = priceProvider.GetStatusSummary(market.MarketId);

            QuantityModel = new QuantityViewModel(market, localizationRegistry, dataFormatter, propertyRegistry, eventAggregator, true)
            {
                Value = market.AmountDefaultValue
            };
            QuantityModel.AmountChanged += QuantityModel_AmountChanged;
            // The initializer set Value before the AmountChanged handler was attached, so the
            // formatted amount is computed explicitly here.
            SetAmountValue();

            this._priceProvider = priceProvider;
            // Update reads _priceProvider and MarketPrice, both set by now. When no price is
            // available, IsEnabled stays false.
            SetLatestPrice();

            OpenChartCommand = new InstumentCommand(this, InstrumentCommands.OpenChartCommand);
            OpenWatchlistsToAddCommand = new InstumentCommand(this, InstrumentCommands.OpenWatchlistsToAddCommand);
            ShowInfoCommand = new InstumentCommand(this, InstrumentCommands.ShowInfoCommand);
            OpenNewsCommand = new InstumentCommand(this, InstrumentCommands.OpenNewsCommand);
            AddAlertCommand = new InstumentCommand(this, InstrumentCommands.AddAlertCommand);

            // Runs last: Refresh and the preset selection both depend on DefaultTradeAmounts
            // existing.
            SetDefaultAmounts(propertyRegistry.GetDefaultTradeAmounts(Market));
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            // The Culture setter already calls Refresh, which reformats expiry, presets and the
            // status name.
            Culture = LocalizationRegistry.CurrentProvider.Culture;
            SetMarketStatusName();
            base.OnLocalizationChangedEvent(obj);
        }

        public void Subscribe(object listener)
        {
            // The markets service keys the subscription by this market's id, so Unsubscribe must
            // be given the same listener.
            _marketsService.Subscribe(MarketId, listener);
        }

        public void Unsubscribe(object listener)
        {
            _marketsService.UnSubscribe(MarketId, listener);
        }

        private bool CanSellMarketCommand(TradeOrigin arg)
        {
            // The shared order command gets this view model and the trade origin together, so its
            // checks see the current amount, status and price.
            return _orderCommands.SellMarketCommand.CanExecute(new MarketOrderParameters(this, arg));
        }

        private void OnSellMarketCommand(TradeOrigin obj)
        {
            _orderCommands.SellMarketCommand.Execute(new MarketOrderParameters(this, obj));
        }

        private bool CanBuyMarketCommand(TradeOrigin arg)
        {
            return _orderCommands.BuyMarketCommand.CanExecute(new MarketOrderParameters(this, arg));
        }

        private void OnBuyMarketCommand(TradeOrigin obj)
        {
            _orderCommands.BuyMarketCommand.Execute(new MarketOrderParameters(this, obj));
        }

        public void Dispose()
        {
            // Dispose is meant to run once; after it the wrapper commands and QuantityModel are
            // null.
            base.OnClose();

            // Destroy makes each wrapper drop its references to this model and to the shared
            // command.
            OpenChartCommand.Destroy();
            OpenWatchlistsToAddCommand.Destroy();
            ShowInfoCommand.Destroy();
            OpenNewsCommand.Destroy();
            AddAlertCommand.Destroy();

            OpenChartCommand = null;
            OpenWatchlistsToAddCommand = null;
            ShowInfoCommand = null;
            OpenNewsCommand = null;
            AddAlertCommand = null;

            QuantityModel.OnClose();
            // Removing the handler stops QuantityModel from holding a reference back to this view
            // model.
            QuantityModel.AmountChanged -= QuantityModel_AmountChanged;
            QuantityModel = null;
        }

        #endregion

        #region Private methods

        private void OnMarketStatusChanged()
        {
            // A status change can allow or block market orders, so the UI must ask CanExecute
            // again.
            BuyMarketCommand.RaiseCanExecuteChanged();
            SellMarketCommand.RaiseCanExecuteChanged();

            SetMarketStatusName();
        }

        private void SetMarketStatusName()
        {
            this._marketStatusName = GetMarketStatusName(MarketStatus);
        }

        void QuantityModel_AmountChanged(object sender, EventArgs e)
        {
            // Fires when QuantityModel changes its value, for example from user input. Raising
            // Amount lets bindings and the IDataErrorInfo check re-run.
            SetAmountValue();
            OnPropertyChanged(AmountPropertyName);
        }

        private void SetAmountValue()
        {
            AmountValue = Amount.HasValue ? _dataFormatter.FormatAmount(Amount.Value) : string.Empty;
            OnPropertyChanged(AmountValuePropertyName);
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        public void RefreshPrice()
        {
            // Update ignores a null price, so an unknown market leaves everything as it was.
            Update(_priceProvider.GetPrice(MarketId));
        }

        public void Update(PriceDTO price)
        {
            // A null price changes nothing, IsEnabled included.
            if (price == null)
            {
                return;
            }

            // The first real price enables the model. Nothing in this class sets it back to false.
            IsEnabled = true;

            MarketPrice.Update(price);

            MarketStatus = price.StatusSummary;

            // Listeners are notified after both price and status have been applied.
            OnDataChanged();
        }

        public void Refresh()
        {
            //raize expiry formatted date
            ExpiryUtc = ExpiryUtc;

            SetMarketStatusName();

            
            // Each preset keeps its value and only its display name is re-rendered, so the current
            // selection stays valid.
            DefaultTradeAmounts.ForEach(e => e.Name = _dataFormatter.FormatAmount(e.Value));
            // AmountFormatInfo is computed on every read, so a notification is enough for bindings
            // to fetch the new format.
            OnPropertyChanged(AmountFormatInfoPropertyName);
            OnDataChanged();
        }

        public void OnServerSettingsChanged()
        {
            OnPropertyChanged(IsShowInfoVisiblePropertyName);
            OnPropertyChanged(IsNewsVisiblePropertyName);
        }

        public void SetDefaultAmounts(decimal[] defaultTradeAmounts)
        {
            // No selection value is passed, so SelectedTradeAmount is left as it was, even if it
            // points into the old array.
            InitializeDefaultAmounts(defaultTradeAmounts, null);
        }

        public void OnGlobalSettingsChangedEvent()
        {
            // Passes the global settings change on to the price model, which handles its own
            // formatting.
            this.MarketPrice.Do(e => e.OnGlobalSettingsChange());
        }


        private void OnDataChanged()
        {
            // Handlers whose targets were collected are skipped by the weak handler manager.
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _dataChangedHandlers);
        }

        public event EventHandler DataChanged
        {
            // Subscribers are held weakly, so subscribing does not keep them alive.
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref _dataChangedHandlers, value, 2); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(_dataChangedHandlers, value); }
        }

        private string GetMarketStatusName(MarketStatusSummary value)
        {
            // None gives an empty name without a lookup. Any other value is localized by prefix
            // plus member name.
            return value == MarketStatusSummary.None
                       ? string.Empty
                       : GetString(MarketStatusPrefix + value);
        }

        private void InitializeDefaultAmounts(IEnumerable<decimal> defaultTradeAmounts, decimal? selectedValue)
        {
            // Each value becomes an item whose name is its formatted text and whose value is the
            // raw decimal.
            DefaultTradeAmounts = defaultTradeAmounts.Select(CreateAmountModel).ToArray();
            if (selectedValue.HasValue)
            {
                // The match uses exact decimal equality. With no match the selection becomes null
                // and, through the setter, Amount stays unchanged.
                SelectedTradeAmount = DefaultTradeAmounts.FirstOrDefault(p => p.Value == selectedValue.Value);
            }
        }
        private ItemModel<decimal> CreateAmountModel(decimal item)
        {
            return new ItemModel<decimal>(_dataFormatter.FormatAmount(item), item);
        }

        private void SetLatestPrice()
        {
            // Same as RefreshPrice, but used in the constructor once _priceProvider is assigned.
            PriceDTO price = _priceProvider.GetPrice(MarketId);
            if (price == null)
            {
                return;
            }
            Update(price);
        }
        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// Only Amount is validated, and an empty string means valid. Example: with DefaultMinSize
        /// 1000 and no MaxSize, an amount of 500 returns the out-of-range message, 1000 passes, and
        /// a cleared field returns the empty-amount message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == AmountPropertyName)
                {
                    if (Amount == null)
                    {
                        return GetString(AmountEmptyErrorKey);
                    }

                    // The bounds are inclusive: an amount equal to MinAmount or MaxAmount passes.
                    if (Amount < MinAmount || Amount > MaxAmount)
                    {
                        return GetString(AmountOutOfRangeKey);
                    }
                }
                return string.Empty;
            }
        }

        public string Error
        {
            // No object-level error is reported; validation happens per property through the
            // indexer.
            get { return null; }
        }

        #endregion

        #region Public classes

        /// <summary>
        /// Binds a shared command to one InstrumentViewModel: the binding's parameter is ignored
        /// and the captured model is passed instead. After Destroy both references are null, so it
        /// should be called only while disposing the owner.
        /// </summary>
        public class InstumentCommand : DelegateCommandBase, ICommandEx
        {
            private InstrumentViewModel _model;
            private IDelegateCommand<InstrumentViewModel> _command;
            public InstumentCommand(InstrumentViewModel model, IDelegateCommand<InstrumentViewModel> command)
            {
                _model = model;
                _command = command;
            }

            protected override void Execute(object parameter)
            {
                _command.Execute(_model);
            }

            protected override bool CanExecute(object parameter)
            {
                return _command.CanExecute(_model);
            }

            public void Destroy()
            {
                _model = null;
                _command = null;
            }
        }
        #endregion
    }
}
