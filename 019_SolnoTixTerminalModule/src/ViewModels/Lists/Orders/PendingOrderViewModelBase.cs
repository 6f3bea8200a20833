/*
 * Shared base view model for one pending order row: derived classes push raw order values into its
 * setters, and each setter stores the value and rebuilds a display string through the data
 * formatter, the market settings or the localization registry. A new price recomputes the close
 * price and the distance-away figures, with a separate path for knockout markets. A localization
 * change re-runs those setters and re-announces the text that subclasses compute, so the row
 * redraws in the new language. The cancel and attached-order commands live on the row, and their
 * availability depends on global trading settings and on the selected attached order.
 */
using System;
using System.Windows;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Controls;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using GALVENO.UI.Commands;
using EventArgs = System.EventArgs;
using OrderType = SolnoTix.Services.Enums.OrderType;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public abstract class PendingOrderViewModelBase : ViewModelBase, IAlertParameters
    {
        #region Fields

        /// <summary>
        /// Localization keys looked up through GetString. The buy and sell keys pick the text for
        /// BuySellName.
        /// </summary>
        protected const string SingleKey = "PendingOrders_OrderType_Single";
        private const string BuyKey = "PendingOrders_Direction_Buy";
        private const string SellKey = "PendingOrders_Direction_Sell";

		private readonly IPropertyRegistry _propertyRegistry;

        private int _marketId;
        private bool _isBuy;
        private string _buySellName;
        private DateTime? _marketExpiry;
        private string _marketExpiryValue;
        private DateTime _lastUpdateDate;
        private string _lastUpdateDateValue;
        private DateTime? _expiryDate;
        private string _expiryDateValue;
        private string _statusName;
        private string _profileName;
        private string _ticketId;
        private OrderType _orderType;
        private string _orderTypeName;
        private decimal _amount;
        private string _amountValue;
        private decimal _rate;
        private string _rateValue;
        private decimal? _distanceAway;
        private string _distanceAwayValue;
        private string _closeValue;
        private decimal? _close;
        private PriceDTO _price;
        private OrderApplicability _expiry;
        private string _expiryName;
        private PendingOrderViewModelBase _selectedOrder;
        private string _knockoutCurrentPriceValue;
        private decimal? _knockoutCurrentPrice;
        private decimal? _knockoutClosePrice;

        #endregion

        #region Properties

        public abstract string InstrumentName { get; }
        public abstract string BasisName { get; }

        public abstract bool HasStop { get; }
        public abstract bool HasLimit { get; }
        public abstract bool HasParent { get; }

        public abstract string StopPrompt { get; }
        public abstract string LimitPrompt { get; }

        public abstract string LimitValue { get; }
        public abstract string StopValue { get; }

        public abstract bool HasAlerts { get; }
        public abstract bool IsExpandable { get; set; }
        public abstract bool IsAttachedOrdersExpanded { get; set; }

        public abstract string ParentTicketId { get; protected set; }

        public abstract bool IsOco { get; protected set; }
        public abstract bool IsTrailing { get; protected set; }

        public abstract int? OcoOrderId { get; set; }
        public abstract int? ParentId { get; set; }

        protected IDataFormatter DataFormatter { get; }
        protected ApiMarketInformationDTO Market { get; }
        protected ITraderLocalizationRegistry TraderLocalizationRegistry { get; }

        /// <summary>
        /// Refreshes the row after the language changes. UpdateOrderInfo rebuilds the strings that
        /// this class stores, and the notifications cover the properties whose getters are computed
        /// in subclasses, since those keep no field here.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            UpdateOrderInfo();

            OnPropertyChanged("LimitValue");
            OnPropertyChanged("StopValue");

            OnPropertyChanged("LimitPrompt");
            OnPropertyChanged("StopPrompt");

            OnPropertyChanged("BasisName");

            OnPropertyChanged("OrderType");
            OnPropertyChanged("OrderTypeName");
        }

        public int MarketId
        {
            get { return _marketId; }
            set { Set(ref _marketId, value); }
        }

        /// <summary>
        /// Fixed alert parameters for a pending order row: there is no initial price, and the
        /// origin is always the pending orders list.
        /// </summary>
        public decimal? InitialPrice { get { return null; } }

        public Origin Origin { get { return Origin.PendingOrders; } }

        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value);
                // BuySellName has no setter of its own, so it is refreshed here by name. True
                // picks the buy text and false picks the sell text.
                SetProperty(ref _buySellName, GetString(value ? BuyKey : SellKey), "BuySellName");
            }
        }

        public string BuySellName { get { return _buySellName; } }

        public DateTime? MarketExpiry
        {
            get { return _marketExpiry; }
            set
            {
                Set(ref _marketExpiry, value);
                // A null expiry gives an empty string. A set date uses the "d" format.
                MarketExpiryValue = _marketExpiry.HasValue ? DataFormatter.FormatDate(_marketExpiry.Value, "d") : string.Empty;
            }
        }

        public string MarketExpiryValue 
        {
            get { return _marketExpiryValue; }
            private set { Set(ref _marketExpiryValue, value); }
        }

        public DateTime LastUpdateDate 
        { 
            get { return _lastUpdateDate; }
            set
            {
                Set(ref _lastUpdateDate, value);
                // LastUpdateDate is not nullable, so its text is always formatted and never empty.
                SetProperty(ref _lastUpdateDateValue, DataFormatter.FormatDate(value), "LastUpdateDateValue");
            }
        }

        public string LastUpdateDateValue { get { return _lastUpdateDateValue; } }
        
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                Set(ref _expiryDate, value);
                // A null expiry date clears the text. A set date uses the formatter's default date
                // format.
                ExpiryDateValue = value.HasValue ? DataFormatter.FormatDate(value.Value) : string.Empty;
            }
        }

        public string ExpiryDateValue
        {
            get { return _expiryDateValue; }
            private set { Set(ref _expiryDateValue, value); }
        }

        public string StatusName 
        {
            get { return _statusName; }
            protected set { Set(ref _statusName, value); }
        }

        public string ProfileName
        {
            get { return _profileName; }
            protected set { Set(ref _profileName, value); }
        }

        public string TicketId
        {
            get { return _ticketId; }
            set { Set(ref _ticketId, value); }
        }

        public OrderType OrderType
        {
            get { return _orderType; }
            protected set { Set(ref _orderType, value); }
        }

        public string OrderTypeName
        {
            get { return _orderTypeName; }
            set { Set(ref _orderTypeName, value); }
        }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value);
                // Amount and Rate keep a raw number and a read-only formatted copy. The copy is
                // announced under its own name because it has no public setter.
                SetProperty(ref _amountValue, DataFormatter.FormatAmount(value), "AmountValue");
            }
        }

        public string AmountValue { get { return _amountValue; } }

        public decimal Rate
        {
            get { return _rate; }
            set
            {
                Set(ref _rate, value);
                SetProperty(ref _rateValue, DataFormatter.FormatPrice(value, Market), "RateValue");
            }
        }

        /// <summary>
        /// On a knockout market that has a current knockout price, the column shows that price in
        /// place of the order rate. Otherwise it falls back to the formatted rate.
        /// </summary>
        public string RateValue { get { return Market.IsKnockout && KnockoutCurrentPrice.HasValue ? _knockoutCurrentPriceValue : _rateValue; } }

        public decimal? DistanceAway
        {
            get { return _distanceAway; }
            set
            {
                Set(ref _distanceAway, value);
                if (value.HasValue)
                {
                    // Knockout markets format the distance with the knockout formatter, and other
                    // markets use the normal price format. A null distance clears the text.
                    SetProperty(ref _distanceAwayValue, Market.IsKnockout ? Market.FormattedKnockoutPrice(value.Value) : DataFormatter.FormatPrice(value.Value, Market), "DistanceAwayValue");
                }
                else
                {
                    SetProperty(ref _distanceAwayValue, string.Empty, "DistanceAwayValue");
                }
            }
        }

        public string CloseValue
        {
            get { return _closeValue; }
            set { Set(ref _closeValue, value); }
        }

        public decimal? Close
        {
            get { return _close; }
            set { Set(ref _close, value); }
        }

        public string DistanceAwayValue { get { return _distanceAwayValue; } }

        /// <summary>
        /// The field is written directly, with no change notification for Price itself. What the UI
        /// sees is the close and distance values that OnPricesChanged derives from it.
        /// </summary>
        public PriceDTO Price
        {
            get { return _price; }
            set
            {
                _price = value;
                OnPricesChanged();
            }
        }

        /// <summary>
        /// Derives the close price and the distance from the order level. On a knockout market with
        /// a known knockout level, the knockout price is computed from the bid when the knockout
        /// info reports "up" and from the offer otherwise, using 0 if there is no price. The
        /// distance is the gap to KnockoutCurrentPrice, or null when that price is unknown.
        /// </summary>
        private void OnPricesChanged()
        {
            if (Market.IsKnockout && KnockoutLevel != null)
            {
                KnockoutClosePrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, (Market.KnockoutInfo.IsUp() ? Price?.Bid : Price?.Offer) ?? 0.0m);
                CloseValue = Market.FormattedKnockoutPrice(KnockoutClosePrice.Value);

                DistanceAway = KnockoutCurrentPrice != null ? Math.Abs(KnockoutCurrentPrice.Value - KnockoutClosePrice.Value) : (decimal?)null;
                return;
            }

            // Normal markets use the side that would close the order: the offer for a buy and the
            // bid for a sell. For example, a buy at Rate 1.2000 with Offer 1.2050 gives Close
            // 1.2050 and DistanceAway 0.0050. With no price, Close and DistanceAway become null.
            Close = Price != null ? (IsBuy ? Price.Offer : Price.Bid) : (decimal?)null;
            CloseValue = Close.HasValue ? DataFormatter.FormatPrice(Close.Value, Market) : null;

            DistanceAway = Close != null ? Math.Abs(Rate - Close.Value) : (decimal?)null;
        }

        /// <summary>
        /// The formatted knockout price is announced as "RateValue" because the RateValue getter
        /// shows it. A null value leaves the old text in place, but RateValue then falls back to
        /// the rate text.
        /// </summary>
        protected decimal? KnockoutCurrentPrice
        {
            get { return _knockoutCurrentPrice; }
            set
            {
                Set(ref _knockoutCurrentPrice, value);
                if (value.HasValue)
                {
                    SetProperty(ref _knockoutCurrentPriceValue, Market.FormattedKnockoutPrice(value.Value), "RateValue");
                }
            }
        }

        /// <summary>
        /// Must be set before Price for the knockout branch of OnPricesChanged to run.
        /// </summary>
        protected decimal? KnockoutLevel { get; set; }

        public decimal? KnockoutClosePrice
        {
            get { return _knockoutClosePrice; }
            set { Set(ref _knockoutClosePrice, value); }
        }

        public OrderApplicability Expiry
        {
            get { return _expiry; }
            set
            {
                Set(ref _expiry, value);
                // The expiry name comes from the order applicability lookup, keyed by the numeric enum value.
                var expiryName = TraderLocalizationRegistry.GetLookupText(SystemLookupType.OrderApplicability, (int)_expiry);
                SetProperty(ref _expiryName, expiryName, "ExpiryName");
            }
        }

        public string ExpiryName { get { return _expiryName; } }

        /// <summary>
        /// Changing the selection re-evaluates the change and remove commands for attached orders.
        /// The null checks are needed because those commands are only assigned by derived classes.
        /// </summary>
        public PendingOrderViewModelBase SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                Set(ref _selectedOrder, value);
                ChangeAttachedOrderCommand?.RaiseCanExecuteChanged();
                RemoveAttachedOrderCommand?.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Commands

        public IDelegateCommand CancelOrderCommand { get; }

        public IDelegateCommand ChangeOrderCommand { get; protected set; }

        public IDelegateCommand AmendAttachedOrdersCommand { get; protected set; }
        public IDelegateCommand RemoveAllAttachedOrdersCommand { get; protected set; }

        public IDelegateCommand ChangeAttachedOrderCommand { get; protected set; }
        public IDelegateCommand RemoveAttachedOrderCommand { get; protected set; }

        protected abstract void OnCancelOrderCommand();

        public IDelegateCommand<CiGridView> RestoreDefaultsCommand { get; }
        public IDelegateCommand EditCommand { get; }

        #endregion

        /// <summary>
        /// Stores the formatter, market and registry before any property setter runs, because the
        /// setters read them to build display text. Restore-defaults and edit reuse the grid's own
        /// command instances.
        /// </summary>
        protected PendingOrderViewModelBase(ITraderLocalizationRegistry localizationRegistry, ApiMarketInformationDTO market, IDataFormatter dataFormatter, GridModel gridModel, IPropertyRegistry propertyRegistry)
            : base(localizationRegistry)
        {
            TraderLocalizationRegistry = localizationRegistry;
            DataFormatter = dataFormatter;
            _propertyRegistry = propertyRegistry;

            Market = market;
            RestoreDefaultsCommand = gridModel.RestoreDefaultsCommand;
            EditCommand = gridModel.EditCommand;
            CancelOrderCommand = new DelegateCommandEx(OnCancelOrderCommand).WithKpi(KpiMetric.ClosePosition, CanInvokeAspectCommand);
        }

        /// <summary>
        /// Cancel is blocked only when one-click trade mode and OCO order cancelling are both
        /// enabled. With either setting off, the command can run.
        /// </summary>
        private bool CanInvokeAspectCommand()
        {
            return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || !_propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled;
        }

        /// <summary>
        /// Assigns each property to itself so that its setter runs again and rebuilds the derived
        /// text (direction, amount, rate, dates and expiry name) with the current formatter and
        /// localized strings.
        /// </summary>
        protected virtual void UpdateOrderInfo()
        {
            OrderType = OrderType;
            IsBuy = IsBuy;
            IsOco = IsOco;
            Amount = Amount;
            Rate = Rate;
            LastUpdateDate = LastUpdateDate;
            ExpiryDate = ExpiryDate;
            Expiry = Expiry;
            MarketExpiry = MarketExpiry;
            TicketId = TicketId;
        }
    }
}
