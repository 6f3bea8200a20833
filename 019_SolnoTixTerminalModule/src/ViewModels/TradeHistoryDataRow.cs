/*
 * Represents one trade-history grid row and keeps raw values beside cached formatted text for
 * amount, price, dates and order type. The public constructor builds a row for the closing order
 * of a TradeHistory, plus a child row for each opening order. Each child computes its pip/point
 * result against the closing price, and the parent sums those results. Knockout markets change how
 * direction, price and market name are derived. RefreshFields re-runs the formatters and re-raises
 * localized properties across the row and its children.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.TradingHistory;

namespace SolnoTix.TerminalModule.ViewModels
{
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global"), SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class TradeHistoryDataRow : ViewModelBase
    {
        #region Constants
        protected const string SellKey = "ClosedPositions_BuySellColumn_Sell";
        protected const string BuyKey = "ClosedPositions_BuySellColumn_Buy";
        #endregion

        #region Fields
        private readonly ITradingCalculationsService _tradingCalculationsService;
        private string _marketName;
        private string _orderId;
        private readonly bool _isBuy;
        private decimal _amount;
        private string _amountValue;
        private decimal _price;
        private string _priceValue;
        private string _knockoutPriceValue;
        private decimal? _knockoutPrice;
        private DateTime? _executedDate;
        private string _executedDateValue;
        private decimal? _realisedPnl;
        private string _realisedPnlCurrency;
        private decimal? _realizedPipPoint;
        private TradeHistoryOrderType _type;
        private DateTime _changedDate;
        private string _changedDateValue;
        /// <summary>
        /// Defaults to true; IsExpandable additionally needs at least one opening order.
        /// </summary>
        private bool _isExpandable = true;
        private bool _isOpeningOrdersExpanded;
        private decimal? _spreadCost;
        private decimal? _commissions;
        #endregion
        #region Properties
        private IDataFormatter DataFormatter { get; }
        private ApiMarketInformationDTO Market { get; }
        public string MarketName
        {
            get { return _marketName; }
            set { Set(ref _marketName, value); }
        }

        public string OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// Localized on every read. RefreshFields raises its change so new text appears after a
        /// language switch.
        /// </summary>
        public string BuySell => LocalizationRegistry.CurrentProvider.GetString(_isBuy ? BuyKey : SellKey);

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                Set(ref _amount, value);
                // The formatted text is cached in a field. Its change is raised by hand because
                // AmountValue is read-only, and only when the text actually differs.
                if (Set(ref _amountValue, DataFormatter.FormatAmount(value)))
                {
                    OnPropertyChanged(nameof(AmountValue));
                }
            }
        }

        public string AmountValue => _amountValue;

        public decimal Price
        {
            get { return _price; }
            set
            {
                Set(ref _price, value);
                // The formatted text depends on Market as well as the value, and PriceValue is
                // raised only when that text changes.
                if (Set(ref _priceValue, DataFormatter.FormatPrice(value, Market)))
                {
                    OnPropertyChanged(nameof(PriceValue));
                }
            }
        }

        /// <summary>
        /// For a knockout market with a computed knockout price, the knockout price text replaces
        /// the order price text.
        /// </summary>
        public string PriceValue => Market?.IsKnockout == true && KnockoutPrice.HasValue ? _knockoutPriceValue : _priceValue;

        public decimal? KnockoutPrice
        {
            get { return _knockoutPrice; }
            set
            {
                Set(ref _knockoutPrice, value);
                // A null value keeps the old formatted text, and PriceValue then ignores it
                // because KnockoutPrice.HasValue is false.
                if (value.HasValue && Set(ref _knockoutPriceValue, Market.FormattedKnockoutPrice(value)))
                {
                    OnPropertyChanged(nameof(PriceValue));
                }
            }
        }

        public DateTime? ExecutedDate
        {
            get { return _executedDate; }
            set
            {
                Set(ref _executedDate, value);
                // Setting the date to null leaves the last formatted text in place.
                if (value.HasValue && Set(ref _executedDateValue, DataFormatter.FormatDate(value.Value)))
                {
                    OnPropertyChanged(nameof(ExecutedDateValue));
                }
            }
        }

        public string ExecutedDateValue => _executedDateValue;

        public decimal? RealisedPnl
        {
            get { return _realisedPnl; }
            set { Set(ref _realisedPnl, value); }
        }

        public string RealisedPnlCurrency
        {
            get { return _realisedPnlCurrency; }
            set { Set(ref _realisedPnlCurrency, value); }
        }
        public decimal? RealizedPipPoint
        {
            get { return _realizedPipPoint; }
            set { Set(ref _realizedPipPoint, value); }
        }

        /// <summary> 
        /// For an open trade, shows if the order was limit or market. 
        /// For a closed trade, shows if the Closing Order was a limit or a stop order.
        /// </summary>
        public TradeHistoryOrderType Type
        {
            get { return _type; }
            set
            {
                // TypeValue is re-raised only on a real change; its text is the localized enum
                // value.
                if (Set(ref _type, value))
                {
                    OnPropertyChanged(nameof(TypeValue));
                }
            }
        }

        public string TypeValue => LocalizationRegistry.CurrentProvider.GetString(Type);
        
        public DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                Set(ref _changedDate, value);
                if (Set(ref _changedDateValue, DataFormatter.FormatDate(value)))
                {
                    OnPropertyChanged(nameof(ChangedDateValue));
                }
            }
        }

        public string ChangedDateValue => _changedDateValue;

        public bool IsExpandable
        {
            // With null or zero opening orders the row is never expandable, whatever the stored
            // flag says.
            get { return _isExpandable && OpeningOrders?.Count > 0; }
            set
            {
                // Collapses first so the row cannot stay expanded after it becomes non-expandable.
                if (!value && _isOpeningOrdersExpanded)
                {
                    IsOpeningOrdersExpanded = false;
                }
                Set(ref _isExpandable, value);
            }
        }

        public bool IsOpeningOrdersExpanded
        {
            get { return _isOpeningOrdersExpanded; }
            set { Set(ref _isOpeningOrdersExpanded, value); }
        }
        /// <summary> Price charge based on position size and spread (Invoice Currency)  </summary>
        public decimal? SpreadCost
        {
            get { return _spreadCost;}
            set { Set(ref _spreadCost, value); }
        }
        /// <summary> Commission by order (the same currency as realisedPNL, normally account currency) </summary>
        public decimal? Commissions
        {
            get { return _commissions; }
            set { Set(ref _commissions, value); }
        }
        
        public ObservableCollection<TradeHistoryDataRow> OpeningOrders { get; }
        #endregion

        public TradeHistoryDataRow(
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            ITradingCalculationsService tradingCalculationsService,
            TradeHistory history) 
            : this(dataFormatter, localizationRegistry, tradingCalculationsService, history.Market, history.Order)
        {
            // Children use the three-order constructor, so each gets a pip/point result against
            // this row's closing order. Their own OpeningOrders stay null, so they are never
            // expandable.
            OpeningOrders = new ObservableCollection<TradeHistoryDataRow>(
                history.OpeningOrders.Select(openOrder =>
                    new TradeHistoryDataRow(
                        dataFormatter,
                        LocalizationRegistry,
                        tradingCalculationsService,
                        history.Market,
                        openOrder,
                        history.Order)));

            // Sum over nullable decimals skips nulls: children with 12, null and -3 give 9, and no
            // children or all nulls give 0 rather than null.
            RealizedPipPoint = OpeningOrders.Sum(e => e.RealizedPipPoint);
        }

        private TradeHistoryDataRow(
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            ITradingCalculationsService tradingCalculationsService,
            ApiMarketInformationDTO market,
            ApiTradeHistoryDTO openOrder,
            ApiTradeHistoryDTO closeOrder)
            : this(dataFormatter, localizationRegistry, tradingCalculationsService, market, openOrder)
        {
            // With no market information no pip/point result is computed, and RealizedPipPoint
            // stays null.
            if (Market == null) { return; }
            decimal rawPnL;
            // The price argument order depends on the closing direction. A buy close passes the
            // open price then the close price; a sell close passes the close price then the open
            // price.
            if (closeOrder.Direction == OrderDirection.Buy)
            {
                rawPnL = _tradingCalculationsService.ComputePipPointPnl(Market, openOrder.Price, closeOrder.Price);
            }
            else
            {
                rawPnL = _tradingCalculationsService.ComputePipPointPnl(Market, closeOrder.Price, openOrder.Price);
            }
            // For markets that are both knockout and FX JPY the raw result is divided by 100, so
            // 250 becomes 2.5. All other markets keep the raw value.
            RealizedPipPoint = market.IsKnockout && market.IsFxJpyMarket ? rawPnL/100 : rawPnL;
        }

        private TradeHistoryDataRow(
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            ITradingCalculationsService tradingCalculationsService,
            ApiMarketInformationDTO market,
            ApiTradeHistoryDTO order)
            : base(localizationRegistry)
        {
            DataFormatter = dataFormatter;
            Market = market;
            _tradingCalculationsService = tradingCalculationsService;

            // With a knockout level, the market builds the name from that level. Otherwise the
            // order's own market name is used.
            MarketName = order.KnockoutLevel == null
                ? order.MarketName
                : Market.GetMarketNameWithKnockoutLevel(order.KnockoutLevel.Value);
            // Knockout markets take buy/sell from the order type; all other markets take it from
            // the order direction.
            _isBuy = Market?.IsKnockout == true
                ? order.Type == TradeHistoryOrderType.Buy
                : order.Direction == OrderDirection.Buy;
            // Assigning through the properties also fills the cached formatted text, which is why
            // DataFormatter and Market must be set before this point.
            Amount = order.OriginalQuantity;
            Price = order.Price;

            if (Market?.IsKnockout == true && order.KnockoutLevel != null)
            {
                // Set only when the market is knockout and the order has a level. Otherwise
                // KnockoutPrice stays null and PriceValue shows the order price.
                KnockoutPrice = Calculator.ComputeKnockoutPrice(Market, order.KnockoutLevel.Value, order.Price);
            }
            
            OrderId = order.OrderId.ToString();
            ExecutedDate = order.ExecutedDateTimeUtc;
            RealisedPnl = order.RealisedPnl;
            RealisedPnlCurrency = order.RealisedPnlCurrency;
            ChangedDate = order.LastChangedDateTimeUtc;
            Type = order.Type;
            // Commission is always shown as zero or negative: 1.5 and -1.5 both become -1.5, and
            // null stays null.
            Commissions = order.Commission == null ? (decimal?) null : -Math.Abs(order.Commission.Value);
            SpreadCost = order.SpreadCost;
        }

        public void RefreshFields()
        {
            // Children are refreshed first so the whole tree reformats together.
            OpeningOrders.Foreach(o => o.RefreshFields());
            OnPropertyChanged(nameof(BuySell));
            // Self-assignment recomputes the formatted text through each setter, and the matching
            // *Value property is raised only if the text differs.
            Amount = Amount;
            Price = Price;
            ExecutedDate = ExecutedDate;
            ChangedDate = ChangedDate;
            OnPropertyChanged(nameof(ExecutedDate), nameof(ChangedDate), nameof(TypeValue), nameof(RealisedPnl));
        }
    }
}
