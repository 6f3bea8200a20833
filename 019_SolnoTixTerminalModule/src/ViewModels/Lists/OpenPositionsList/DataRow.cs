/*
 * Holds one row of the open positions list as a bindable view model. Each numeric or date setter
 * stores the raw value and also builds the display text that bindings read from a matching
 * ...Value property, using the injected formatter, the market or the current data source. Rows can
 * nest: Items holds child entries. When a child DataRow becomes SelectedItem, its close-buy and
 * close-sell commands are re-evaluated. IsExpandable follows the item count through a
 * collection-changed subscription made in the constructor and removed in OnClose. Market must be
 * assigned before BreakevenPrice, OpenKnockoutPrice, OpenValue or IsStopLimitEnabled are used, and
 * DataSource must be assigned before Open or Amount.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using IContainer = IxneDor.Interfaces.IContainer;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    /// <summary>
    /// Serves as both a list row and an alert parameter set. The command properties are never
    /// assigned inside this class, so whoever builds the row supplies them; this class only stores
    /// them with change notification.
    /// </summary>
    public class DataRow : ViewModelBase, IAlertParameters, IDataRow
    {
        /// <summary>
        /// Formats money, dates, expiry and pip/point values; prices and amounts go through
        /// DataSource instead.
        /// </summary>
        private readonly IDataFormatter _dataFormatter;
        private IDataSource _dataSource;
        private object _selectedItem;
        private string _tradingAccountName;
        private string _tradingAccountCode;
        private bool _isExpandable;
        private bool _isExpanded;
        private string _profileName;
        private IAlertCommands _alertCommands;
        private IDelegateCommand _reversePositionCommand;
        private IDelegateCommand _closePositionCommand;
        private IDelegateCommand _changeAttachedOrderCommand;
        private IDelegateCommand _removeAttachedOrderCommand;
        private IDelegateCommand _editPositionCommand;
        private IDelegateCommand _removeAllAttachedOrdersCommand;
        private IDelegateCommand _closeMarketPositionsCommand;
        private IDelegateCommand _closeMarketBuyPositionsCommand;
        private IDelegateCommand _closeMarketSellPositionsCommand;
        private IDelegateCommand _closeAllPositionsCommand;
        private IDelegateCommand<Origin> _buyMarketCommand;
        private IDelegateCommand<Origin> _sellMarketCommand;
        private IAsyncCommand _changeAutoRolloverCommand;
        private string _closeButtonToolTip;
        private bool _isStopsAndLimitsVisible;

        private string _marginValue;
        private decimal? _margin;
        private decimal? _openTradeEquity;
        private string _openTradeEquityValue;
        private DateTime? _changedDate;
        private string _changedDateValue;
        private DateTime? _executedDate;
        private string _executedDateValue;
        private string _currency;
        private string _limitValue;
        private string _limitPrompt;
        private string _stopValue;
        private string _stopPrompt;
        private string _closeValue;
        private decimal? _currentKnockoutPrice;
        private decimal? _close;
        private string _breakevenPriceValue;
        private decimal? _breakevenPrice;
        private decimal _open;
        private string _openValue;
        private decimal? _openKnockoutPrice;
        private string _openKnockoutPriceValue;
        private decimal _amount;
        private string _amountValue;
        private string _buySell;
        private bool? _autoRollover;
        private string _autoRolloverVaue;
        private string _ticketId;
        private IMarket _market;
        private string _marketName;
        private int _marketId;
        private DateTime? _marketExpiry;
        private string _marketExpiryValue;
        private decimal? _pipPointPnl;
        private string _pipPointPnlValue;

        public IDataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                // Switching is keyed on runtime type: assigning an instance of the same concrete
                // type as the current source is ignored, so the existing source and Items are
                // kept.
                if (_dataSource != null && _dataSource.GetType() == value.GetType())
                {
                    return;
                }

                // A different source makes the child entries stale, so Items is emptied; the
                // collection-changed handler then re-announces IsExpandable.
                if (Items.Count > 0)
                {
                    Items.Clear();
                }

                // The old source is detached as a child before the new one is attached, so this
                // setter leaves only the new source registered.
                if (_dataSource != null)
                {
                    RemoveChild(_dataSource);
                }
                _dataSource = value;
                if (_dataSource != null)
                {
                    AddChild(_dataSource);
                }
            }
        }

        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        public int RowId { get; }

        /// <summary>
        /// Created once in the constructor and never replaced, so the collection-changed
        /// subscription made there stays attached to the live collection.
        /// </summary>
        public IObservableCollection<object> Items { get; }
        
        public object SelectedItem
        {
            get { return _selectedItem; }
            // OnSelectedItemChanged is passed to Set as the callback that runs after the value
            // changes.
            set { Set(ref _selectedItem, value, OnSelectedItemChanged); }
        }

        public string TradingAccountName
        {
            get { return _tradingAccountName; }
            set
            { 
                // Visibility depends on both account fields, so a change to either one
                // re-announces IsTradingAccountVisible.
                if (Set(ref _tradingAccountName, value)) 
                {
                    OnPropertyChanged("IsTradingAccountVisible");
                }
            }
        }

        public string TradingAccountCode
        {
            get
            {
                return _tradingAccountCode;
            }
            set
            {
                if (Set(ref _tradingAccountCode, value))
                {
                    OnPropertyChanged("IsTradingAccountVisible");
                }
            }
        }

        public bool IsTradingAccountVisible
        {
            // True when either field has text: a null code with a non-empty name gives true, and
            // both empty gives false.
            get { return !string.IsNullOrEmpty(TradingAccountCode) || !string.IsNullOrEmpty(TradingAccountName); }
        }

        public bool IsExpandable
        {
            // Requires both the flag and at least one child: a flag of true with an empty Items
            // reads false.
            get { return _isExpandable && Items.Count > 0; }
            set
            {
                // Collapses first so a row that can no longer expand is never left marked as
                // expanded.
                if (value == false && _isExpanded)
                {
                    IsExpanded = false;
                }
                Set(ref _isExpandable, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(ref _isExpanded, value);
            }
        }

        public string ProfileName
        {
            get { return _profileName; }
            set { Set(ref _profileName, value); }
        }

        public IAlertCommands AlertCommands
        {
            get { return _alertCommands; }
            set { Set(ref _alertCommands, value); }     
        }

        public IDelegateCommand ReversePositionCommand
        {
            get { return _reversePositionCommand; }
            set { Set(ref _reversePositionCommand, value); }     
        }

        public IDelegateCommand ClosePositionCommand
        {
            get { return _closePositionCommand; }
            set { Set(ref _closePositionCommand, value); }     
        }

        public IDelegateCommand ChangeAttachedOrderCommand
        {
            get { return _changeAttachedOrderCommand; }
            set { Set(ref _changeAttachedOrderCommand, value); }
        }

        public IDelegateCommand RemoveAttachedOrderCommand
        {
            get { return _removeAttachedOrderCommand; }
            set { Set(ref _removeAttachedOrderCommand, value); }
        }

        public IDelegateCommand EditPositionCommand
        {
            get { return _editPositionCommand; }
            set { Set(ref _editPositionCommand, value); }
        }

        public IDelegateCommand RemoveAllAttachedOrdersCommand
        {
            get { return _removeAllAttachedOrdersCommand; }
            set { Set(ref _removeAllAttachedOrdersCommand, value);}     
        }

        public IDelegateCommand CloseMarketPositionsCommand
        { 
            get { return _closeMarketPositionsCommand; }
            set { Set(ref _closeMarketPositionsCommand, value);}     
        }

        public IDelegateCommand CloseMarketBuyPositionsCommand
        {
            get { return _closeMarketBuyPositionsCommand; }
            set { Set(ref _closeMarketBuyPositionsCommand, value); }
        }

        public IDelegateCommand CloseMarketSellPositionsCommand
        {
            get { return _closeMarketSellPositionsCommand; }
            set { Set(ref _closeMarketSellPositionsCommand, value); }
        }

        public IDelegateCommand CloseAllPositionsCommand
        {
            get { return _closeAllPositionsCommand; }
            set { Set(ref _closeAllPositionsCommand, value); }
        }

        public IDelegateCommand<Origin> BuyMarketCommand
        {
            get { return _buyMarketCommand; }
            set { Set(ref _buyMarketCommand, value); }
        }

        public IDelegateCommand<Origin> SellMarketCommand
        {
            get { return _sellMarketCommand; }
            set { Set(ref _sellMarketCommand, value);}
        }

        public IAsyncCommand ChangeAutoRolloverCommand
        {
            get { return _changeAutoRolloverCommand; }
            set { Set(ref _changeAutoRolloverCommand, value); }
        }

        public string CloseButtonToolTip
        {
            get { return _closeButtonToolTip; }
            set { Set(ref _closeButtonToolTip, value); }
        }

        public bool IsMarketStatusNormal
        {
            // Computed on each read. MarketStatus is a plain auto-property, so assigning it raises
            // no change notification for either property.
            get { return MarketStatus == MarketStatusSummary.Normal; }
        }

        public MarketStatusSummary MarketStatus
        {
            get;
            set;
        }

        public bool IsStopsAndLimitsVisible
        {
            get { return _isStopsAndLimitsVisible; }
            set { Set(ref _isStopsAndLimitsVisible, value); }
        }

        public bool IsStopLimitEnabled
        {
            // Stop and limit editing is off for DMA markets; this reads Market, which must already
            // be set.
            get { return !Market.IsDMA; }
        }

        public int? OrderId
        {
            get;
            set;
        }

        public bool IsNfaClosureDisabled
        {
            get;
            set;
        }

        public string MarginValue
        {
            get
            {
                return _marginValue;
            }
        }

        public decimal? Margin
        {
            get
            {
                return _margin; 
            }
            set
            {
                Set(ref _margin, value);
                // Keeps the formatted text in its own field so bindings read a ready string; null
                // clears it to empty text rather than formatting a zero.
                SetProperty(ref _marginValue, value.HasValue ? _dataFormatter.FormatMoney(value.Value) : string.Empty, "MarginValue");
            }
        }

        public decimal? OpenTradeEquity
        {
            get
            {
                return _openTradeEquity;
            }
            set
            {
                Set(ref _openTradeEquity, value);
                // Same pattern as Margin: money formatting, with empty text for null.
                SetProperty(ref _openTradeEquityValue, value.HasValue ? _dataFormatter.FormatMoney(value.Value) : string.Empty, "OpenTradeEquityValue");
            }
        }

        public string OpenTradeEquityValue
        {
            get { return _openTradeEquityValue; }
        }

        public DateTime? ChangedDate
        {
            get
            {
                return _changedDate;
            }
            set
            {
                Set(ref _changedDate, value);
                // Uses the formatter's default date pattern; MarketExpiry passes "d" instead.
                SetProperty(ref _changedDateValue, value.HasValue ? _dataFormatter.FormatDate(value.Value) : string.Empty, "ChangedDateValue");
            }
        }

        public string ChangedDateValue
        {
            get { return _changedDateValue; }
        }

        public DateTime? ExecutedDate
        {
            get
            {
                return _executedDate;
            }
            set
            {
                Set(ref _executedDate, value);
                SetProperty(ref _executedDateValue, value.HasValue ? _dataFormatter.FormatDate(value.Value) : string.Empty, "ExecutedDateValue");
            }
        }

        public string ExecutedDateValue
        {
            get { return _executedDateValue; }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(ref _currency, value); }
        }

        public string LimitValue
        {
            get { return _limitValue; }
            set { Set(ref _limitValue, value); }
        }

        public string LimitPrompt
        {
            get { return _limitPrompt; }
            set { Set(ref _limitPrompt, value); }
        }

        public string StopValue
        {
            get { return _stopValue; }
            set { Set(ref _stopValue, value); }
        }

        public string StopPrompt
        {
            get { return _stopPrompt; }
            set { Set(ref _stopPrompt, value); }
        }

        public string CloseValue
        {
            get { return _closeValue; }
            set { Set(ref _closeValue, value); }
        }

        public decimal? CurrentKnockoutPrice
        {
            get { return _currentKnockoutPrice; }
            set { Set(ref _currentKnockoutPrice, value); }
        }

        public decimal? Close
        {
            get { return _close; }
            set { Set(ref _close, value); }
        }

        public string BreakevenPriceValue
        {
            get { return _breakevenPriceValue; }
        }

        public decimal? BreakevenPrice
        {
            get { return _breakevenPrice; }
            set
            {
                // Builds a fixed-point pattern from the market's decimal places. For example, 2
                // places gives "{0:F2}", so 1.2345 shows as "1.23".
                string format = "{0:F" + Market.PriceDecimalPlaces + "}";
                Set(ref _breakevenPrice, value);
                // Null or negative prices show "-" instead of a number; for example, -0.5 renders
                // as "-".
                SetProperty(ref _breakevenPriceValue, (value != null && value >= 0) ? string.Format(format, value.Value) : "-", "BreakevenPriceValue");
            }
        }

        public decimal Open
        {
            get { return _open; }
            set
            {
                Set(ref _open, value);
                // The price text comes from DataSource, so DataSource must be assigned before
                // Open.
                SetProperty(ref _openValue, FormatPrice(value), "OpenValue");
            }
        }

        public string OpenValue
        {
            get
            {
                // Knockout markets show the knockout entry price when one is known. Otherwise,
                // including when OpenKnockoutPrice is null, the ordinary open price text is shown.
                if (Market.IsKnockout && OpenKnockoutPrice != null)
                    return _openKnockoutPriceValue;
                return _openValue;
            }
        }

        public decimal? OpenKnockoutPrice
        {
            get { return _openKnockoutPrice; }
            set
            {
                Set(ref _openKnockoutPrice, value);
                // Only a non-null price updates the knockout text. The notification uses the name
                // OpenValue because that is the property that exposes this text.
                if (value != null)
                    SetProperty(ref _openKnockoutPriceValue,
                        Market.FormattedKnockoutPrice(value.Value), "OpenValue");
            }
        }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value);
                // Amount text is also formatted by DataSource, which must be set first.
                SetProperty(ref _amountValue, FormatAmount(value), "AmountValue");
            }
        }

        public string AmountValue
        {
            get { return _amountValue; }
        }

        public string BuySell
        {
            get { return _buySell; }
            set { Set(ref _buySell, value); }
        }

        public bool? AutoRollover
        {
            get { return _autoRollover; }
            set { Set(ref _autoRollover, value); }
        }

        public string AutoRolloverValue
        {
            get { return _autoRolloverVaue; }
            set { Set(ref _autoRolloverVaue, value); }
        }

        public string TicketId
        {
            get { return _ticketId; }
            set { Set(ref _ticketId, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IMarket Market
        {
            get
            {
                return _market;
            }

            set
            {
                // The market reference is stored without notification, while id, name and expiry
                // are copied into notifying properties. The value must not be null, since its
                // members are read directly.
                _market = value;
                MarketId = value.MarketId;
                MarketName = value.Name;
                MarketExpiry = value.ExpiryUtc;
            }
        }

        public string MarketName
        {
            get { return _marketName; }
            set { Set(ref _marketName, value); }
        }

        public int MarketId
        {
            get { return _marketId; }
            private set { Set(ref _marketId, value); }
        }

        /// <summary>
        /// Fixed values reported by every row: no initial price, and the
        /// re-trade-from-open-positions origin.
        /// </summary>
        public decimal? InitialPrice 
        {
            get { return null; }
        }

        public Origin Origin
        {
            get { return Origin.ReTradeFromOpenPositions; }
        }

        public DateTime? MarketExpiry
        {
            get { return _marketExpiry; }
            private set
            {
                Set(ref _marketExpiry, value);
                // Formats the expiry with the "d" argument; a market with no expiry gets empty
                // text.
                SetProperty(ref _marketExpiryValue, value.HasValue ? _dataFormatter.FormatDate(value.Value, "d") : string.Empty, "MarketExpiryValue");
            }
        }

        public string MarketExpiryValue
        {
            get
            {
                return _marketExpiryValue;
            }
        }

        public decimal? PipPointPnl
        {
            get
            {
                return _pipPointPnl;
            }
            set
            {
                Set(ref _pipPointPnl, value);
                // Formats through the formatter's price overload with the fixed arguments 1 and
                // false; null gives empty text.
                SetProperty(ref _pipPointPnlValue, value.HasValue
                    ? _dataFormatter.FormatPrice(value.Value, 1, false)
                    : string.Empty, "PipPointPnlValue");
            }
        }

        public string PipPointPnlValue
        {
            get
            {
                return _pipPointPnlValue;
            }
        }

        #region Constructors

        /// <summary>
        /// Subscribes to Items so that any add, remove or clear re-announces IsExpandable; OnClose
        /// removes this subscription.
        /// </summary>
        public DataRow(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, int rowId)
            : base(localizationRegistry)
        {
            _dataFormatter = dataFormatter;
            RowId = rowId;
            Items = new ObservableCollectionEx<object>();
            Items.CollectionChanged += OnItemsCollectionChanged;
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Explicit interface member that forwards localization change events to this class's
        /// OnLocalizationChangedEvent.
        /// </summary>
        void ILocalizationDepended.OnLocalizationChangedEvent(EventArgs obj) => OnLocalizationChangedEvent(obj);

        public override void OnClose()
        {
            // Unsubscribes first so the Clear below does not raise IsExpandable on a row that is
            // being closed.
            Items.CollectionChanged -= OnItemsCollectionChanged;
            // Child view models are closed before they are dropped; items that are not
            // ViewModelBase are only removed.
            Items.OfType<ViewModelBase>().Foreach(e => e.OnClose());
            Items.Clear();
            base.OnClose();
        }

        private void OnSelectedItemChanged()
        {
            // Only a nested DataRow selection matters; null or any other item type leaves all
            // commands untouched.
            var item = _selectedItem as DataRow;
            if (item == null)
            {
                return;
            }
            // Re-evaluates whether the selected child's buy-only and sell-only close commands can
            // run; both commands must be assigned on that child.
            item.CloseMarketBuyPositionsCommand.RaiseCanExecuteChanged();
            item.CloseMarketSellPositionsCommand.RaiseCanExecuteChanged();
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // IsExpandable depends on Items.Count, so every collection change re-announces it.
            OnPropertyChanged("IsExpandable");
        }

        private string FormatPrice(decimal value)
        {
            // Both formatters delegate to the current data source, which must already be assigned.
            return DataSource.FormatPrice(value);
        }

        private string FormatAmount(decimal value)
        {
            return DataSource.FormatAmount(value);
        }

        #endregion //Methods
    }
}
