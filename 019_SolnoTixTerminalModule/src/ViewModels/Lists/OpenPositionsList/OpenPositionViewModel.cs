/*
 * Keeps one row of an open-positions list in step with a trading position. Update(OpenPosition)
 * copies the market, direction, amounts, margin and attached stop/limit orders, then subscribes to
 * the position's PropertyChanged so later open-trade-equity changes flow in. Update(PriceDTO) and
 * UpdatePnl feed live prices and margin figures. Most raw-value setters also compute a formatted
 * text companion and set it under its own property name, so the grid can bind to display strings.
 * The setters that format with the market skip formatting until the market is known, so Update
 * assigns _market before any other field.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    /// <summary>
    /// Row view model identified by the position's order id; the text values are rebuilt from raw
    /// values whenever those are set.
    /// </summary>
    public class OpenPositionViewModel : ViewModelBase, IIdentified
    {
        #region Constants

        /// <summary>
        /// Localization keys: the Buy/Sell pair feeds BuySell in the IsBuy setter, and the Yes/No
        /// pair feeds GetAutoRolloverText.
        /// </summary>
        private const string SellKey = "OpenPositions_BuySellColumn_Sell";
        private const string BuyKey = "OpenPositions_BuySellColumn_Buy";
        private const string AutoRolloverYesKey = "OpenPositions_AutoRolloverColumn_Yes";
        private const string AutoRolloverNoKey = "OpenPositions_AutoRolloverColumn_No";

        #endregion

        #region Property Names

        /// <summary>
        /// Property names are taken from property expressions rather than string literals and
        /// cached once per type for Set and OnPropertyChanged.
        /// </summary>
        private static readonly string AutoRolloverValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.AutoRolloverValue);
        private static readonly string AutoRolloverPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.AutoRollover);
        private static readonly string OrderIdPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.OrderId);
		
		private static readonly string IsBuyPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.IsBuy);
		private static readonly string BuySellPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.BuySell);
		private static readonly string AmountPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.Amount);
        private static readonly string AmountValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.AmountValue);
        private static readonly string OpenPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.Open);
        private static readonly string OpenValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.OpenValue);
        private static readonly string ClosePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.Close);
        private static readonly string CloseValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.CloseValue);
        private static readonly string StopValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.StopValue);
        private static readonly string LimitValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.LimitValue);
        private static readonly string OpenTradeEquityPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.OpenTradeEquity);
        /// <summary>
        /// Public, unlike the other names, so code outside this class can refer to this property
        /// name.
        /// </summary>
        public static readonly string OpenTradeEquityValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.OpenTradeEquityValue);
        private static readonly string CurrencyPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.Currency);
        private static readonly string MarginPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.Margin);
        private static readonly string MarginValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.MarginValue);
        private static readonly string IsMarketStatusNormalPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.IsMarketStatusNormal);
        private static readonly string MarketExpiryPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.MarketExpiry);
        private static readonly string MarketExpiryValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.MarketExpiryValue);
        private static readonly string LimitPromptPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.LimitPrompt);
        private static readonly string StopPromptPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.StopPrompt);
        private static readonly string SelectedOrderPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.SelectedOrder);
        private static readonly string IsStopSelectedPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.IsStopSelected);
        private static readonly string HasAttachedOrdersPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.HasAttachedOrders);
        private static readonly string IsExpandablePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.IsExpandable);
        private static readonly string IsAttachedOrdersExpandedPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.IsAttachedOrdersExpanded);
        #endregion

        #region Fields

        /// <summary>
        /// Position currently subscribed to; Update swaps it and moves the PropertyChanged handler
        /// along with it.
        /// </summary>
        private OpenPosition _position;
        /// <summary>
        /// Fixed at construction; IsExpandable is false whenever this is false.
        /// </summary>
        private readonly bool _showAttached;
        private readonly IPositionManipulator _positionManipulator;
        private readonly IOrderFormService _orderFormService;
        private readonly IPriceProvider _priceProvider;
        private readonly IDataFormatter _dataFormatter;
        private readonly ILocalizationRegistry _localizationRegistry;
        /// <summary>
        /// Null until the first Update; until then MarketId is 0, MarketName is empty and the
        /// amount and price texts stay unset.
        /// </summary>
        private ApiMarketInformationDTO _market;
        private readonly ITerminalViewModelFactory _objectFactory;
        private int _orderId;

        #endregion

        /// <summary>
        /// Identity for IIdentified is the order id, returned as an object.
        /// </summary>
        object IIdentified.Id
        {
            get { return _orderId; }
        }

        public int OrderId
        {
            get { return _orderId; }
            private set { Set(ref _orderId, value, OrderIdPropertyName); }
        }
        private static readonly string TicketIdPropertyName = PropertyName.For<OpenPositionViewModel>(p => p.TicketId);
        private string _ticketId;
        public string TicketId
        {
            get { return _ticketId; }
            private set { Set(ref _ticketId, value, TicketIdPropertyName); }
        }

        public int MarketId
        {
            get { return _market != null ? _market.MarketId : 0; }
        }


        public string MarketName
        {
            get { return _market != null ? _market.Name : string.Empty; }
        }

        private bool _isBuy;
        /// <summary>
        /// The setter also writes the BuySell text straight into its field, which is why BuySell
        /// has no setter. The text comes from the current localization provider, so setting IsBuy
        /// again after a language change refreshes it.
        /// </summary>
        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value, IsBuyPropertyName);
                Set(ref _buySell, _localizationRegistry.CurrentProvider.GetString(value ? BuyKey : SellKey, false), BuySellPropertyName);
            }
        }

        private string _buySell;
        public string BuySell
        {
            get { return _buySell; }
        }

        private decimal _amount;
        /// <summary>
        /// The amount is always stored, but AmountValue is only formatted once _market is known,
        /// even though FormatAmount takes no market.
        /// </summary>
        public decimal Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value, AmountPropertyName);
                if (_market != null)
                {
                    Set(ref _amountValue, _dataFormatter.FormatAmount(value), AmountValuePropertyName);
                }
            }
        }

        private string _amountValue;
        public string AmountValue
        {
            get { return _amountValue; }
        }

        private decimal _open;
        /// <summary>
        /// Formatted with the market, so OpenValue stays unset while _market is null.
        /// </summary>
        public decimal Open
        {
            get { return _open; }
            set
            {
                Set(ref _open, value, OpenPropertyName);
                if (_market != null)
                {
                    Set(ref _openValue, _dataFormatter.FormatPrice(value, _market), OpenValuePropertyName);
                }
            }
        }

        private string _openValue;
        public string OpenValue
        {
            get { return _openValue; }
        }

        
		private decimal _close;
        /// <summary>
        /// Fed by Update(PriceDTO), which chooses Bid or Offer by direction; formatted with the
        /// market like Open.
        /// </summary>
        public decimal Close
        {
            get { return _close; }
            set
            {
                Set(ref _close, value, ClosePropertyName);

                if (_market != null)
                {
                    Set(ref _closeValue, _dataFormatter.FormatPrice(value, _market), CloseValuePropertyName);
                }
            }
        }

        private string _closeValue;
        public string CloseValue
        {
            get { return _closeValue; }
        }

        /// <summary>
        /// Computed on every read from the attached stop orders and joined with ", ", for example
        /// "1.10, 1.05" for two stops, or an empty string when there are none. It has no backing
        /// field, so its change notice is raised by hand when AttachedOrders changes or is
        /// refreshed.
        /// </summary>
        public string StopValue
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var order in AttachedOrders.Where(order => order.Stop != null))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(order.StopValue);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Same joining as StopValue, but over orders whose Limit is set.
        /// </summary>
        public string LimitValue
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var order in AttachedOrders.Where(order => order.Limit != null))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(order.LimitValue);
                }
                return sb.ToString();
            }
        }

        private decimal _openTradeEquity;
        /// <summary>
        /// Unlike Amount and Open, the money text is always formatted, because FormatMoney needs no
        /// market.
        /// </summary>
        public decimal OpenTradeEquity
        {
            get { return _openTradeEquity; }
            set
            {
                Set(ref _openTradeEquity, value, OpenTradeEquityPropertyName);
                Set(ref _openTradeEquityValue, _dataFormatter.FormatMoney(value), OpenTradeEquityValuePropertyName);
            }
        }

        private string _openTradeEquityValue;
        public string OpenTradeEquityValue
        {
            get { return _openTradeEquityValue; }
        }

        private string _marginValue;
        public string MarginValue
        {
            get { return _marginValue; }
        }

        private decimal _margin;
        /// <summary>
        /// Only set from Update or UpdatePnl; the formatted text follows the same way as
        /// OpenTradeEquity.
        /// </summary>
        public decimal Margin
        {
            get { return _margin; }
            private set
            {
                Set(ref _margin, value, MarginPropertyName);
                Set(ref _marginValue, _dataFormatter.FormatMoney(value), MarginValuePropertyName);
            }
        }

        private string _currency;
        /// <summary>
        /// Taken from TradeMargin's converted currency when it is present, otherwise from the
        /// position itself.
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set
            {
                Set(ref _currency, value, CurrencyPropertyName);
            }
        }

        private static readonly string ChangeDatePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.ChangedDate);
        private static readonly string ChangeDateValuePropertyName = PropertyName.For<OpenPositionViewModel>(p => p.ChangedDateValue);
        private DateTime _changedDate;
        /// <summary>
        /// Used both for display and as the change date passed to every attached order in
        /// UpdateAttachedOrders.
        /// </summary>
        public DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                Set(ref _changedDate, value, ChangeDatePropertyName);
                Set(ref _changedDateValue, _dataFormatter.FormatDate(value), ChangeDateValuePropertyName);
            }
        }

        private string _changedDateValue;
        public string ChangedDateValue
        {
            get { return _changedDateValue; }
        }

        public bool HasStop
        {
            get { return AttachedOrders.Any(p => p.Stop != null); }
        }

        public bool HasLimit
        {
            get { return AttachedOrders.Any(p => p.Limit != null); }
        }

        private bool _isAttachedOrdersExpanded;
        /// <summary>
        /// True only when attached orders are shown for this list and at least one exists; its
        /// change notice is raised from OnAttachedOrderCollectionChanged.
        /// </summary>
        public bool IsExpandable
        {
            get { return _showAttached && HasAttachedOrders; }
        }

        public bool HasAttachedOrders
        {
            get { return AttachedOrders.Count > 0; }
        }

        /// <summary>
        /// Expansion state of the attached-orders detail; it is forced to false when the collection
        /// becomes empty.
        /// </summary>
        public bool IsAttachedOrdersExpanded
        {
            get { return _isAttachedOrdersExpanded; }
            set
            {
                Set(ref _isAttachedOrdersExpanded, value, IsAttachedOrdersExpandedPropertyName);
            }
        }

        private bool _isMarketStatusNormal;
        public bool IsMarketStatusNormal
        {
            get { return _isMarketStatusNormal; }
            set
            {
                Set(ref _isMarketStatusNormal, value, IsMarketStatusNormalPropertyName);
            }
        }

        private bool _autoRollover;
        /// <summary>
        /// The text companion depends on _market, so it is empty before the first Update or for
        /// markets without rollover.
        /// </summary>
        public bool AutoRollover
        {
            get { return _autoRollover; }
            set
            {
                Set(ref _autoRollover, value, AutoRolloverPropertyName);
                Set(ref _autoRolloverVaue, GetAutoRolloverText(value), AutoRolloverValuePropertyName);
            }
        }

        private string _autoRolloverVaue;
        public string AutoRolloverValue
        {
            get { return _autoRolloverVaue; }
        }

        /// <summary>
        /// Derived from the market on each read; false while no market is loaded.
        /// </summary>
        public bool IsAutoRolloverEnabled
        {
            get { return _market != null && _market.AllowRollover; }
        }

        private DateTime? _marketExpiry;
        /// <summary>
        /// Null gives an empty text; otherwise the "d" format string is passed, which in .NET means
        /// short date.
        /// </summary>
        public DateTime? MarketExpiry
        {
            get { return _marketExpiry; }
            set
            {
                Set(ref _marketExpiry, value, MarketExpiryPropertyName);
                Set(ref _marketExpiryValue,
                    value.HasValue ? _dataFormatter.FormatDate(value.Value, "d") : string.Empty,
                    MarketExpiryValuePropertyName);
            }
        }

        private string _marketExpiryValue;
        public string MarketExpiryValue
        {
            get { return _marketExpiryValue; }
        }

        /// <summary>
        /// Descriptions of the attached limit orders, one per line, without a trailing newline.
        /// </summary>
        public string LimitPrompt
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var order in AttachedOrders.Where(p => p.Limit != null))
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }
                    sb.Append(order.Description);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Same as LimitPrompt, but over the stop orders.
        /// </summary>
        public string StopPrompt
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var order in AttachedOrders.Where(p => p.Stop != null))
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }
                    sb.Append(order.Description);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Reconciled by UpdateAttachedOrders; each add, remove or clear runs
        /// OnAttachedOrderCollectionChanged.
        /// </summary>
        public ObservableCollection<PositionAttachedOrderViewModel> AttachedOrders { get; private set; }

        private PositionAttachedOrderViewModel _selectedOrder;
        /// <summary>
        /// Set is given two names so bindings on IsStopSelected refresh too. The two commands then
        /// re-query CanExecute, because both depend on a selection being present.
        /// </summary>
        public PositionAttachedOrderViewModel SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                Set(ref _selectedOrder, value, SelectedOrderPropertyName, IsStopSelectedPropertyName);
                ChangeAttachedOrderCommand.RaiseCanExecuteChanged();
                RemoveAttachedOrderCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsStopSelected
        {
            get { return SelectedOrder != null && SelectedOrder.Stop != null; }
        }

        public IDelegateCommand ClosePositionCommand { get; private set; }

        public IDelegateCommand ChangeAttachedOrderCommand { get; private set; }

        public IDelegateCommand RemoveAttachedOrderCommand { get; private set; }

        /// <summary>
        /// The first four dependencies are checked for null. The change and remove commands act on
        /// SelectedOrder.OrderId and are enabled only while an order is selected. The collection
        /// handler is attached once here and lives as long as the row.
        /// </summary>
        public OpenPositionViewModel(IOrderFormService orderFormService,
                                     IPriceProvider priceProvider,
                                     IDataFormatter dataFormatter,
                                     ILocalizationRegistry localizationRegistry,
                                     bool showAttached,
                                     ITerminalViewModelFactory objectFactory,
                                     IPositionManipulator positionManipulator)
        {
            if (orderFormService == null) throw new ArgumentNullException("orderFormService");
            if (priceProvider == null) throw new ArgumentNullException("priceProvider");
            if (dataFormatter == null) throw new ArgumentNullException("dataFormatter");
            if (localizationRegistry == null) throw new ArgumentNullException("localizationRegistry");

            _objectFactory = objectFactory;
            _positionManipulator = positionManipulator;
            _showAttached = showAttached;
            _orderFormService = orderFormService;
            _priceProvider = priceProvider;
            _dataFormatter = dataFormatter;
            _localizationRegistry = localizationRegistry;
            ChangeAttachedOrderCommand = new DelegateCommandEx(() => _orderFormService.ChangeAttachedOrder(SelectedOrder.OrderId), 
                () => SelectedOrder != null);
            RemoveAttachedOrderCommand = new DelegateCommandEx(() => _orderFormService.RemoveAttachedOrder(SelectedOrder.OrderId), 
                () => SelectedOrder != null);
            ClosePositionCommand = new DelegateCommandEx(OnClosePosition, CanClosePositionCommand);
            AttachedOrders = new ObservableCollection<PositionAttachedOrderViewModel>();
            AttachedOrders.CollectionChanged += (s, e) => OnAttachedOrderCollectionChanged(); 
        }

        /// <summary>
        /// Close availability is delegated to the position manipulator, using the current OrderId
        /// and the RISKCONTROLUI trade origin.
        /// </summary>
        private bool CanClosePositionCommand()
        {
            return _positionManipulator.ClosePositionCommand.CanExecute(new ClosePositionArgs(OrderId, Services.TradeOrigins.TradeOrigin.RISKCONTROLUI));
        }

        /// <summary>
        /// Runs the manipulator's close command with the same arguments its CanExecute check uses.
        /// </summary>
        private void OnClosePosition()
        {
            _positionManipulator.ClosePositionCommand.Execute(new ClosePositionArgs(OrderId, Services.TradeOrigins.TradeOrigin.RISKCONTROLUI));
        }

        /// <summary>
        /// Expanded stays true only if orders remain, so removing the last attached order collapses
        /// the row. The derived strings and flags are then announced because they have no setters
        /// of their own.
        /// </summary>
        private void OnAttachedOrderCollectionChanged()
        {
            IsAttachedOrdersExpanded = IsAttachedOrdersExpanded && HasAttachedOrders;
            OnPropertyChanged(HasAttachedOrdersPropertyName, StopValuePropertyName, LimitValuePropertyName, StopPromptPropertyName, LimitPromptPropertyName, IsExpandablePropertyName);
        }
        
        /// <summary>
        /// _market must be assigned first, because the AutoRollover text, MarketExpiry and the
        /// amount and open formatting read it. MarketExpiry dereferences the market directly, so
        /// position.Market must not be null.
        /// </summary>
        public void Update(OpenPosition position)
        {
            _market = position.Market;

            AutoRollover = position.AutoRollover;

            OrderId = position.OrderId;

            MarketExpiry = _market.ExpiryUtc;

            IsBuy = position.Direction == SolnoTix.Enums.OrderDirection.Buy;

            Amount = position.Amount;

            Open = position.TriggerPrice;

            TicketId = position.TicketId;

            UpdateAttachedOrders(position);

            // Without TradeMargin only the currency is taken, and Margin and OpenTradeEquity keep
            // their previous values.
            if (position.TradeMargin == null)
            {
                Currency = position.Currency;
            }
            else
            {
                Margin = position.TradeMargin.MarginRequirementConverted;
                OpenTradeEquity = position.TradeMargin.OTEConverted;
                Currency = position.TradeMargin.OTEConvertedCurrencyISOCode;
            }
            
            ChangedDate = position.LastChangeDate;
            
            // Pulls the latest cached price so Close is filled at once instead of waiting for the
            // next price push. IsBuy is already set by this point, so the right side of the quote
            // is used.
            var price = _priceProvider.GetPrice(position.MarketId);
            if (price != null)
            {
                Update(price);
            }

            // Calling Update again with the same instance refreshes the values but adds no second
            // subscription.
            if (_position == position)
            {
                return;
            }

            // Unhooks the previous position so it no longer pushes equity changes into this row.
            if (_position != null)
            {
                _position.PropertyChanged -= OnPositionPropertyChanged;
            }

            _position = position;
            _position.PropertyChanged += OnPositionPropertyChanged;
        }

        /// <summary>
        /// Only open-trade equity is followed live; a null value is shown as 0.
        /// </summary>
        private void OnPositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == OpenPosition.OpenTradeEquityPropertyName)
            {
                OpenTradeEquity = _position.OpenTradeEquity ?? 0;
            }
        }

        /// <summary>
        /// Reconciles AttachedOrders with the position's stop and limit orders by OrderId, so
        /// existing row view models, and any selection that points at them, survive updates. When
        /// both lists are empty the collection is simply cleared.
        /// </summary>
        private void UpdateAttachedOrders(OpenPosition position)
        {
            if ((position.StopOrders.IsEmpty())
                && position.LimitOrders.IsEmpty())
            {
                AttachedOrders.Clear();
                return;
            }

            // Stops are added before limits, so a stop and a limit with the same OrderId resolve
            // to the stop in First below.
            var orders = new System.Collections.Generic.List<IAttachedOrderDetailsBase>();
            orders.AddRange(position.StopOrders);
            orders.AddRange(position.LimitOrders);

            // First removes rows whose OrderId is no longer present. The removal runs over a copy
            // made with ToArray, because the collection cannot change while it is being
            // enumerated.
            foreach (var p in AttachedOrders.Where(p => orders.All(o => o.OrderId != p.OrderId)).ToArray())
            {
                AttachedOrders.Remove(p);
            }

            // Each surviving row is re-initialized with its current details. The first removal
            // pass guarantees First finds a match. The order direction is the opposite of the
            // position's: a Buy position gets Sell orders.
            AttachedOrders.Foreach(
                p =>
                    _objectFactory.Initialize(p,
                        p.Stop != null,
                        position.Direction == SolnoTix.Enums.OrderDirection.Buy ? SolnoTix.Enums.OrderDirection.Sell : SolnoTix.Enums.OrderDirection.Buy,
                        position.LastChangeDate, orders.First(o => o.OrderId == p.OrderId)));

            // Order details with no row yet get a new view model. The stop flag comes from
            // membership in StopOrders rather than from a Stop property.
            foreach (var p in orders.Where(p => AttachedOrders.All(o => o.OrderId != p.OrderId)).ToArray())
            {
                var order = new PositionAttachedOrderViewModel(_market, _dataFormatter, _localizationRegistry);
                _objectFactory.Initialize(order,
                    position.StopOrders.Contains(p),
                    position.Direction == SolnoTix.Enums.OrderDirection.Buy ? SolnoTix.Enums.OrderDirection.Sell : SolnoTix.Enums.OrderDirection.Buy,
                    position.LastChangeDate, p);
                AttachedOrders.Add(order);
            }
            // Announces the derived texts again, since re-initializing existing rows changes their
            // values without changing the collection.
            OnPropertyChanged(StopValuePropertyName, LimitValuePropertyName, StopPromptPropertyName, LimitPromptPropertyName);
        }

        /// <summary>
        /// A buy position shows the Bid and a sell position the Offer. The market counts as normal
        /// only when StatusSummary is Normal.
        /// </summary>
        public void Update(PriceDTO price)
        {
            Close = IsBuy ? price.Bid : price.Offer;
            IsMarketStatusNormal = price.StatusSummary == MarketStatusSummary.Normal;
        }


        /// <summary>
        /// Takes the converted equity, margin and currency from a margin update, overwriting any
        /// values set by Update.
        /// </summary>
        public void UpdatePnl(TradeMarginDTO price)
        {
            OpenTradeEquity = price.OTEConverted;
            Margin = price.MarginRequirementConverted;
            Currency = price.OTEConvertedCurrencyISOCode;
        }

        /// <summary>
        /// Assigns each property to itself so the setters rebuild the formatted and localized
        /// texts, for example after a culture change. It then refreshes every attached order and
        /// announces the joined stop and limit texts.
        /// </summary>
        public void RefreshFields()
        {
            AutoRollover = AutoRollover;
            IsBuy = IsBuy;
            Amount = Amount;
            Open = Open;
            Close = Close;
            OpenTradeEquity = OpenTradeEquity;
            ChangedDate = ChangedDate;
            OpenTradeEquity = OpenTradeEquity;
            Margin = Margin;
            MarketExpiry = MarketExpiry;
            TicketId = TicketId;
            AttachedOrders.Foreach(p => p.RefreshFields());
            OnPropertyChanged(StopValuePropertyName, LimitValuePropertyName);
        }

        /// <summary>
        /// Empty when no market is loaded or rollover is not allowed. Otherwise the Yes/No text
        /// comes from the base class's GetString, not from the registry used by IsBuy.
        /// </summary>
        private string GetAutoRolloverText(bool value)
        {
            if (_market == null || !_market.AllowRollover)
            {
                return string.Empty;
            }
            return base.GetString(value ? AutoRolloverYesKey : AutoRolloverNoKey, false);
        }
    }
}
