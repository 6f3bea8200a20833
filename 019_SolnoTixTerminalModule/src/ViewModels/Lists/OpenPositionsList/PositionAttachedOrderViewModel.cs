/*
 * Presents one stop or limit order attached to a position. Initialize copies the order details
 * into properties, and each numeric or date setter also builds a formatted text companion,
 * announcing that text only when it changes. DirectionName, Description and GetKnockoutDescription
 * build localized strings from resource keys on each read. Culture id 162 gets a separate layout
 * that wraps the ticket id and price with left-to-right marks. RefreshFields assigns each value to
 * itself so its text is formatted again.
 */
using System;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using IContainer = IxneDor.Interfaces.IContainer;
using System.Text;
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public class PositionAttachedOrderViewModel : LocalizableObject
    {
        /// <summary>
        /// Resource keys looked up through GetString; BuyKey and SellKey are internal so other
        /// types in the assembly can share them.
        /// </summary>
        private const string OrderIdKey = "TradeMessage_Id";
        internal const string SellKey = "OpenPositions_BuySellColumn_Sell";
        internal const string BuyKey = "OpenPositions_BuySellColumn_Buy";
        private const string AmountKey = "PositionOrder_Amount";
        private const string StopKey = "PositionOrder_Stop";
        private const string LimitKey = "PositionOrder_Limit";
        private const string PriceKey = "PositionOrder_Price";

        /// <summary>
        /// Market metadata fixed at construction and used for price formatting and MarketName, so
        /// it must not be null.
        /// </summary>
        private readonly ApiMarketInformationDTO _market;
        private readonly IDataFormatter _dataFormatter;
        private readonly ILocalizationRegistry _localizationRegistry;

        private int _orderId;
        private OrderDirection _direction;
        private decimal? _amount;
        private string _amountValue;
        private decimal? _stop;
        private string _ticketId;
        private string _stopValue;
        private decimal? _limit;
        private string _limitValue;
        private DateTime _lastUpdateDate;
        private string _lastUpdateDateValue;

        public int OrderId 
        {
            get { return _orderId;  }
            set { Set(ref _orderId, value); }
        }

        public string MarketName
        {
            get { return _market.Name; }
        }

        public OrderDirection Direction 
        { 
            get { return _direction; }
            set 
            {
                // DirectionName is derived from Direction, so it is re-announced only when the
                // direction actually changes.
                if (Set(ref _direction, value))
                {
                    OnPropertyChanged("DirectionName");
                }
            } 
        }

        public string DirectionName
        {
            get
            {
                // Any direction other than Buy maps to the Sell label.
                return _localizationRegistry.CurrentProvider.GetString(Direction ==
                    OrderDirection.Buy
                        ? PositionAttachedOrderViewModel.BuyKey
                        : SellKey);
            }
        }

        public decimal? Amount 
        { 
            get { return _amount; }
            set 
            {
                Set(ref _amount, value);

                // The text is recomputed on every assignment, even when the amount itself is
                // unchanged, so a new formatter output can still update AmountValue. Null gives
                // empty text.
                if (Set(ref _amountValue, value.HasValue ? _dataFormatter.FormatAmount(value.Value) : string.Empty))
                {
                    OnPropertyChanged("AmountValue");
                }
            } 
        }

        public string AmountValue 
        {
            get { return _amountValue; }
        }

        public decimal? Stop 
        {
            get { return _stop; }
            set
            {
                Set(ref _stop, value);

                // The stop text depends on IsTrailing and IsGuaranteed, so those flags must be set
                // before Stop for the suffix to be right.
                if (Set(ref _stopValue, GetStopText(value)))
                {
                    OnPropertyChanged("StopValue");
                }
            }
        }

        public string TicketId
        {
            get { return _ticketId; }
            set
            {
                Set(ref _ticketId, value);
            }
        }

        public string StopValue 
        {
            get { return _stopValue; }
        }

        public decimal? Limit 
        {
            get { return _limit; }
            set
            {
                Set(ref _limit, value);

                // Limit uses the market-aware price formatting with no suffix.
                if (Set(ref _limitValue, value.HasValue ? _dataFormatter.FormatPrice(value.Value, _market) : string.Empty))
                {
                    OnPropertyChanged("LimitValue");
                }
            }
        }

        public string LimitValue 
        {
            get { return _limitValue; }
        }

        public DateTime LastUpdateDate 
        {
            get { return _lastUpdateDate; }
            set 
            {
                Set(ref _lastUpdateDate, value);

                // LastUpdateDate is not nullable, so even a default DateTime gets formatted.
                if (Set(ref _lastUpdateDateValue, _dataFormatter.FormatDate(value)))
                {
                    OnPropertyChanged("LastUpdateDateValue");
                }
            }
        }

        public string LastUpdateDateValue 
        {
            get { return _lastUpdateDateValue; }
        }

        public bool IsGuaranteed { get; set; }

        public bool IsTrailing { get; set; }

        public bool IsKnockoutStop { get; set; }

        /// <summary>
        /// Same layout as Description, except the price text is supplied by the caller instead of
        /// being taken from StopValue or LimitValue.
        /// </summary>
        public string GetKnockoutDescription(string koStopLimitPrice)
        {
            // Outside culture id 162 the order is label, amount, price, id; for example "<stop>,
            // <amount>: 10, <price>: 1.25, <id>: 42".
            if (LocalizationRegistry.CurrentProvider.CultureId != 162)
            {
                return GetString(Stop.HasValue ? StopKey : LimitKey) + ", " +
                    GetString(AmountKey) + ": " + AmountValue + ", " +
                    GetString(PriceKey) + ": " + koStopLimitPrice + ", " +
                    GetString(OrderIdKey) + ": " + TicketId;
            }
            // For culture id 162 the ticket id moves next to the label and is followed by " :" and
            // the id label. Both the id and the price are wrapped by GetLtrMarkedString.
            return GetString(Stop.HasValue ? StopKey : LimitKey) + ", " +
                LocalizationRegistry.CurrentProvider.GetLtrMarkedString(TicketId) +
                " :" + GetString(OrderIdKey) + ", " +
                GetString(AmountKey) + ": " + AmountValue + ", " +
                GetString(PriceKey) + ": " + LocalizationRegistry.CurrentProvider.GetLtrMarkedString(koStopLimitPrice);
        }

        public string Description
        {
            get
            {
                if (LocalizationRegistry.CurrentProvider.CultureId != 162)
                {
                    // A present Stop selects the stop label and StopValue. Otherwise the limit
                    // label and LimitValue are used, even when Limit is null too.
                    return GetString(Stop.HasValue ? StopKey : LimitKey) + ", " +
                        GetString(AmountKey) + ": " + AmountValue + ", " +
                        GetString(PriceKey) + ": " + (Stop.HasValue ? StopValue : LimitValue) + ", " +
                        GetString(OrderIdKey) + ": " + TicketId;
                }
                return GetString(Stop.HasValue ? StopKey : LimitKey) + ", " +
                    LocalizationRegistry.CurrentProvider.GetLtrMarkedString(TicketId) +
                    " :" + GetString(OrderIdKey) + ", " +
                    GetString(AmountKey) + ": " + AmountValue + ", " +
                    GetString(PriceKey) + ": " + LocalizationRegistry.CurrentProvider.GetLtrMarkedString(Stop.HasValue ? StopValue : LimitValue);
            }
        }

        public PositionAttachedOrderViewModel(
            ApiMarketInformationDTO market, IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            _market = market;
            _dataFormatter = dataFormatter;
            _localizationRegistry = localizationRegistry;
        }

        public void RefreshFields()
        {
            // Assigning each value to itself re-runs the setters' formatting, so the text fields
            // pick up the current formatter and localization output, including the trailing-stop
            // suffix.
            Limit = Limit;
            Stop = Stop;
            LastUpdateDate = LastUpdateDate;
            Amount = Amount;
            Direction = Direction;
        }

        public void Initialize(bool isStop, OrderDirection direction, DateTime lastUpdateDate, IAttachedOrderDetailsBase order)
        {
            // IsGuaranteed and IsTrailing are set before Stop because GetStopText reads them.
            // isStop decides whether Stop or Limit receives TriggerPrice, and the other one is set
            // to null.
            OrderId = order.OrderId;
            Direction = direction;
            IsGuaranteed = order.Guaranteed;
            IsTrailing = order.IsTrailing;
            Stop = isStop ? (decimal?)order.TriggerPrice : (decimal?)null;
            Limit = !isStop ? (decimal?)order.TriggerPrice : (decimal?)null;
            LastUpdateDate = lastUpdateDate;
            Amount = order.Amount;
            // The ticket id is the order id as text and appears in both descriptions.
            TicketId = order.OrderId.ToString();
            IsKnockoutStop = order.IsKnockoutStop;
        }

        private string GetStopText(decimal? value)
        {
            if (!value.HasValue)
            {
                return string.Empty;
            }
            var stopValue = _dataFormatter.FormatPrice(value.Value, _market);
            // Trailing takes precedence over guaranteed, so a stop that is both gets only the
            // trailing suffix. A guaranteed stop shows, for example, "1.25(GTD)".
            if (IsTrailing)
            {
                return stopValue + OrdersLocalizationsHelper.TrailingStopOrderShort(LocalizationRegistry);
            }
            if (IsGuaranteed)
            {
                return stopValue + "(GTD)";
            }
            return stopValue;
        }
    }
}
