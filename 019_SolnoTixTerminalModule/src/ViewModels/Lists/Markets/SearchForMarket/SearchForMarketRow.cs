/*
 * Represents one market in the search results grid. It wraps an instrument view model and adds a
 * check state plus text summaries of the user's open positions and pending orders in that market.
 * The constructor fixes whether the row is always checked from the market's underlying code,
 * builds both summaries from the portfolio service and then updates the price subscription, which
 * needs the row to be checked. Summaries are rebuilt on localization change and through the
 * internal Fill methods. Their setters keep HasOpenPositions and HasPendingOrders in step; the
 * grid sort mediator compares these flags.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Instruments;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket
{
    public sealed class SearchForMarketRow : InstrumentDataRow
    {
        #region Constants

        /// <summary>
        /// Resource keys looked up through GetString for the direction and OCO or single parts of
        /// each summary line.
        /// </summary>
        private const string BuyKey = "PendingOrders_Direction_Buy";
        private const string SellKey = "PendingOrders_Direction_Sell";
        private const string OcoKey = "PendingOrders_OrderType_OCO";
        private const string SingleKey = "PendingOrders_OrderType_Single";

        /// <summary>
        /// Only markets whose underlying code ends with this suffix can be unchecked.
        /// </summary>
        private const string LondonStopExchangeFlag = ".L";

        #endregion

        #region Fields

        private readonly IDataFormatter _dataFormatter;
        private readonly IPortfolioService _portfolioService;
        /// <summary>
        /// Set once in the constructor; when true, IsChecked reads true whatever _isChecked holds.
        /// </summary>
        private readonly bool _alwaysChecked;

        private bool _isChecked;
        private string _pendingOrders;
        private bool _hasPendingOrders;
        private bool _hasOpenPositions;
        private string _openPositions;

        #endregion

        #region Propeties

        private ApiMarketInformationDTO Market
        {
            get { return Data.Market; }
        }

        public string MarketAutomationId
        {
            // For example, MarketId 42 gives SearchForMarket_MarketId_42.
            get { return String.Format("SearchForMarket_MarketId_{0}", MarketId); }
        }

        public int? Relevance
        {
            get { return Market.Weighting; }
        }

        public bool IsCheckable
        {
            get { return !_alwaysChecked; }
        }

        public bool IsOption { get; }

        protected override bool NeedSubscribe
        {
            // Adds the check state to the base condition, so an unchecked row does not subscribe.
            get { return base.NeedSubscribe && IsChecked; }
        }

        public bool IsChecked
        {
            get { return _isChecked || _alwaysChecked; }
            set
            {
                // Set runs OnIsCheckedChanged only when the stored value changes. MarketStatusName
                // depends on IsChecked, so its change is raised too.
                if (Set(ref _isChecked, value, OnIsCheckedChanged))
                {
                    OnPropertyChanged("MarketStatusName");
                }
            }
        }

        public string MarketStatusName
        {
            // Null for unchecked rows, so they show no status.
            get { return !IsChecked ? null : Data.MarketStatusName; }
        }

        public string PendingOrders
        {
            get { return _pendingOrders; }
            set
            {
                Set(ref _pendingOrders, value);

                // The flag is derived from the text: null, empty or whitespace means no pending
                // orders. HasPendingOrders is notified only when that flag flips.
                if (Set(ref _hasPendingOrders, !String.IsNullOrWhiteSpace(value)))
                {
                    OnPropertyChanged(() => HasPendingOrders);
                }
            }
        }

        public bool HasPendingOrders
        {
            get { return _hasPendingOrders; }
        }

        public bool HasOpenPositions
        {
            get { return _hasOpenPositions; }
        }

        public string OpenPositions
        {
            get { return _openPositions; }
            set
            {
                Set(ref _openPositions, value);

                // Same rule as PendingOrders: blank text clears the flag, and its change is raised
                // only on a flip.
                if (Set(ref _hasOpenPositions, !String.IsNullOrWhiteSpace(value)))
                {
                    OnPropertyChanged(() => HasOpenPositions);
                }
            }
        }

        #endregion

        #region Constructors

        public SearchForMarketRow(IInstrumentViewModel data, IDataFormatter dataFormatter, IPortfolioService portfolioService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(data, localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            _portfolioService = portfolioService;

            IsOption = Market.MarketType == MarketType.Option;
            // For example, an underlying code "ABC.L" makes the row checkable and initially
            // unchecked, while "ABC.O" or a null code makes it always checked.
            _alwaysChecked = Market.UnderlyingRicCode == null || !Market.UnderlyingRicCode.EndsWith(LondonStopExchangeFlag);

            FillOpenPositions();
            FillPendingOrders();
            // Runs after _alwaysChecked is set, because NeedSubscribe reads IsChecked, which reads
            // _alwaysChecked.
            UpdateSubscriptionStatus();
        }

        #endregion

        protected override void OnLocalizationChangedEvent(System.EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Summary lines are built from localized words and templates, so they are rebuilt in
            // the new language.
            FillPendingOrders();
            FillOpenPositions();
        }

        internal void FillOpenPositions()
        {
            var positions = _portfolioService.GetOpenPositionByMarketId(MarketId);

            // No positions gives null, which also clears HasOpenPositions. Otherwise there is one
            // formatted line per position, joined into lines.
            OpenPositions = positions.IsEmpty()
                ? null
                : StringUtility.JoinInLines(positions.Select(GetPositionLine));
        }

        internal void FillPendingOrders()
        {
            var orders = _portfolioService.GetPendingOrderByMarketId(MarketId);

            PendingOrders = orders.IsEmpty()
                ? null
                : StringUtility.JoinInLines(orders.Select(GetPendingOrderLine));
        }

        #region Private methods

        private void OnIsCheckedChanged()
        {
            UpdateSubscriptionStatus();

            // Tests the stored flag, not IsChecked, so a fresh price is requested only when the
            // row becomes checked, not when it is unchecked.
            if (_isChecked)
            {
                Data.RefreshPrice();
            }
        }

        private string GetPositionLine(OpenPosition order)
        {
            // Template arguments in order are the direction word, the formatted amount, the
            // trigger price formatted for this market, and the ticket id.
            return GetString("SearchForMarketViewModel_OpenPositionsTemplate",
                             GetString(order.IsBuy ? BuyKey : SellKey),
                             _dataFormatter.FormatAmount(order.Amount),
                             _dataFormatter.FormatPrice(order.TriggerPrice, Market),
                             order.TicketId);
        }

        private string GetPendingOrderLine(PendingOrder order)
        {
            // Looks up the parent order, if there is one, to see whether this order is one of its
            // attached pair.
            var attachedOrder = order.ParentOrderId.HasValue ? _portfolioService.GetOrder(order.ParentOrderId.Value) : null;

            // An order counts as OCO if it is flagged InOco itself or its parent reports it as an
            // attached pair; otherwise it is Single.
            string ocoSingle = order.InOco || (attachedOrder != null && attachedOrder.HasAttachedPair(order.OrderId))
                ? OcoKey
                : SingleKey;

            string orderType = OrdersLocalizationsHelper.OrderTypeName(LocalizationRegistry, order);

            // Arguments in template order are the OCO or single word, the order type name, the
            // direction, the amount, the trigger price and the ticket id.
            return GetString("SearchForMarketViewModel_PendingTemplate",
                             GetString(ocoSingle),
                             orderType,
                             GetString(order.IsBuy ? BuyKey : SellKey),
                             _dataFormatter.FormatAmount(order.Amount),
                             _dataFormatter.FormatPrice(order.TriggerPrice, Market),
                             order.TicketId);
        }
        #endregion
    }
}
