/*
 * A row view model for one pending order, with its stop and limit child orders held in
 * AttachedOrders. Update copies a PendingOrder and its optional parent into bindable properties.
 * When children are added or removed, the collection-changed handler raises change notices for the
 * stop and limit summary properties, which are rebuilt from the current children on every read.
 * Commands pass order ids to the trading service: this row's own id for change, cancel, amend and
 * remove-all, and the selected child's id for changing or removing a single attached order.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using IxneDor.Collections;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Performance;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Services.Enums;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class PendingOrderViewModel : PendingOrderViewModelBase
    {
        /// <summary>
        /// Localization keys read through GetString: the first three label the parts of
        /// BuildDescription, and OcoKey is one of the two basis keys GetBasisKey can return.
        /// </summary>
        private const string OrderIdKey = "TradeMessage_Id";
        private const string AmountKey = "PositionOrder_Amount";
        private const string PriceKey = "PositionOrder_Price";
        private const string OcoKey = "PendingOrders_OrderType_OCO";

        /// <summary>
        /// Set only by Update through GetBasisKey, and resolved to text by BasisName on every read.
        /// </summary>
        private string _basisNameKey;
        /// <summary>
        /// Kept so that UpdateOrderInfo can rebuild OrderTypeName from stored flags without the
        /// original PendingOrder.
        /// </summary>
        private bool _isGuaranteed;
        private bool _isAssociated;

        private readonly ITradingService _tradingService;
        private readonly ISession _session;
        private readonly IPropertyRegistry _propertyRegistry;

        private int _orderId;
        private bool _isStopGuaranteed;
        private OrderStatus _status;
        /// <summary>
        /// Starts true, but the IsExpandable getter still reports false until at least one attached
        /// order exists.
        /// </summary>
        private bool _isExpandable = true;
        private bool _isAttachedOrdersExpanded;
        private bool _isOco;
        private int? _parentId;
        private int? _ocoOrderId;

        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// Set in Update to true when any of the order's stop orders is guaranteed. Other rows read
        /// it through GetStopText when this row is one of their stop children.
        /// </summary>
        private bool IsStopGuaranteed
        {
            get { return _isStopGuaranteed; }
            set { Set(ref _isStopGuaranteed, value, "IsStopGuaranteed", "StopValue"); }
        }

        public OrderStatus Status
        {
            get { return _status; }
            set
            {
                Set(ref _status, value);
                // StatusName is recomputed from the lookup every time the setter runs, even for an
                // unchanged value. UpdateOrderInfo relies on this when it assigns Status to
                // itself.
                StatusName = TraderLocalizationRegistry.GetLookupText(SystemLookupType.OrderStatus, (int)value);
            }
        }

        public override string InstrumentName
        {
            get
            {
                // A knockout market shows the name with the level only when a level is known; a
                // knockout order with no level falls back to the plain market name.
                return Market.IsKnockout && KnockoutLevel != null ? 
                    Market.GetMarketNameWithKnockoutLevel(KnockoutLevel.Value) : Market.Name;
            }
        }

        public override string BasisName
        {
            get { return GetString(_basisNameKey); }
        }

        public GALVENO.UI.Business.ViewModelObservableCollection<PendingOrderViewModel> AttachedOrders { get; }

        public override bool HasStop
        {
            get
            {
                // HasStop and HasLimit are computed from the children on each read, and
                // OnAttachedOrdersChanged is where their change notices are raised.
                return AttachedOrders.Any(p => p.OrderType == OrderType.Stop);
            }
        }

        public override bool HasLimit
        {
            get
            {
                return AttachedOrders.Any(p => p.OrderType == OrderType.Limit);
            }
        }

        public override bool IsExpandable
        {
            // For example, if _isExpandable is true and there are no attached orders, this reads
            // false; once one child is added it reads true.
            get { return _isExpandable && AttachedOrders.Count > 0; }
            set
            {
                // Collapsing before storing the new value keeps a row from being left expanded
                // while marked as not expandable.
                if (!value && _isAttachedOrdersExpanded)
                {
                    IsAttachedOrdersExpanded = false;
                }
                Set(ref _isExpandable, value);
            }
        }

        public override bool IsAttachedOrdersExpanded
        {
            get { return _isAttachedOrdersExpanded; }
            set { Set(ref _isAttachedOrdersExpanded, value); }
        }

        public override bool HasParent
        {
            // Any non-null ParentId counts, including 0. The ParentId setter raises HasParent so
            // bindings follow it.
            get { return ParentId != null; }
        }

        public override string ParentTicketId { get; protected set; }

        public override bool IsOco
        {
            get { return _isOco; }
            protected set { Set(ref _isOco, value); }
        }

        public override bool IsTrailing { get; protected set; }

        public override string StopValue
        {
            get
            {
                var builder = new StringBuilder();
                // Stops are joined with ", " in collection order. A trailing stop gets the short
                // trailing suffix and a guaranteed one gets "(GTD)"; for example, two stops where
                // the second is guaranteed read "p1, p2(GTD)", with each price as FormatPrice
                // renders it.
                foreach (PendingOrderViewModel order in AttachedOrders.Where(p => p.OrderType == OrderType.Stop))
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(", ");
                    }
                    builder.Append(GetStopText(order));
                }
                return builder.ToString();
            }
        }

        public override string LimitValue
        {
            get
            {
                var builder = new StringBuilder();
                // Limits are joined with ", " like the stops, but each is just its formatted
                // price, with no suffix.
                foreach (PendingOrderViewModel order in AttachedOrders.Where(p => p.OrderType == OrderType.Limit))
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(", ");
                    }
                    builder.Append(DataFormatter.FormatPrice(order.Rate, Market));
                }
                return builder.ToString();
            }
        }

        public override bool HasAlerts { get { return true; } }

        public override int? ParentId
        {
            get { return _parentId; }
            set { Set(ref _parentId, value, "ParentId", "HasParent"); }
        }

        public override int? OcoOrderId
        {
            get { return _ocoOrderId; }
            set { Set(ref _ocoOrderId, value); }
        }

        public override string LimitPrompt
        {
            get
            {
                var builder = new StringBuilder();
                // Unlike LimitValue, each child limit is written on its own line by its
                // BuildDescription, which gives type, amount, price and ticket id.
                foreach (PendingOrderViewModel order in AttachedOrders.Where(p => p.OrderType == OrderType.Limit))
                {
                    if (builder.Length > 0)
                    {
                        builder.AppendLine();
                    }
                    order.BuildDescription(builder);
                }
                return builder.ToString();
            }
        }

        public override string StopPrompt
        {
            get
            {
                var builder = new StringBuilder();
                foreach (PendingOrderViewModel order in AttachedOrders.Where(p => p.OrderType == OrderType.Stop))
                {
                    if (builder.Length > 0)
                    {
                        builder.AppendLine();
                    }
                    order.BuildDescription(builder);
                }
                return builder.ToString();
            }
        }

        public PendingOrderViewModel(
            ISession session,
            ITradingService tradingService,
            ApiMarketInformationDTO market,
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            GridModel gridModel,
            IPropertyRegistry propertyRegistry)
            : base(localizationRegistry, market, dataFormatter, gridModel, propertyRegistry)
        {
            _session = session;
            _tradingService = tradingService;

            // The market expiry is taken once, at construction; Update does not refresh it.
            MarketExpiry = market.ExpiryUtc;

            _propertyRegistry = propertyRegistry;

            // Changing and removing a single attached order share one can-execute check: a child
            // must be selected, and it is refused on cash equities accounts.
            ChangeAttachedOrderCommand = new DelegateCommandEx(OnChangeAttachedOrderCommand, 
                CanChangeAttachedOrderCommand)
                .WithAnalytics(new DealTicketOpenAnalytics(Origin.PendingOrders));
            // CanInvokeAspectCommand is passed as the condition that goes with the
            // close-pending-order KPI.
            RemoveAttachedOrderCommand = new DelegateCommandEx(OnRemoveAttachedOrderCommand,
                CanChangeAttachedOrderCommand)
                .WithKpi(KpiMetric.ClosePendingOrderClick, CanInvokeAspectCommand);
            ChangeOrderCommand = new DelegateCommandEx(OnChangeOrderCommand).WithAnalytics(
                    new DealTicketOpenAnalytics(Origin.PendingOrders));
            AmendAttachedOrdersCommand = new DelegateCommandEx(OnAmendAttachedOrdersCommand,
                CanAmendAttachedOrdersCommand).WithAnalytics(new DealTicketOpenAnalytics(Origin.PendingOrders));
            RemoveAllAttachedOrdersCommand = new DelegateCommandEx(OnRemoveAllAttachedOrdersCommand,
                CanRemoveAllAttachedOrdersCommand);

            // The collection is registered as a child and then subscribed, so every add or remove
            // refreshes the derived summary properties.
            AttachedOrders = AddChild(new GALVENO.UI.Business.ViewModelObservableCollection<PendingOrderViewModel>()); 
            AttachedOrders.CollectionChanged += OnAttachedOrdersChanged;
        }

        private bool CanInvokeAspectCommand()
        {
            // True unless one-click trade mode and OCO cancel orders are both enabled.
            return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || 
                !_propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled;
        }

        /// <summary>
        /// parentOrder may be null for a top-level order; ParentTicketId then stays null and the
        /// basis depends only on order.InOco.
        /// </summary>
        public void Update(PendingOrder order, IBasicOrderDetails parentOrder)
        {
            MarketId = order.MarketId;
            OrderId = order.OrderId;
            _isGuaranteed = order.Guaranteed;
            IsTrailing = order.IsTrailing;
            OrderType = order.Type;
            // On a knockout market IsBuy is always false, whatever side the order is on.
            IsBuy = !Market.IsKnockout && order.IsBuy;
            IsOco = order.IsOcoOrder;
            Amount = order.Amount;
            Rate = order.TriggerPrice;

            IsStopGuaranteed = !order.StopOrders.IsEmpty() && order.StopOrders.Any(e => e.Guaranteed);
            LastUpdateDate = order.LastChangeDate;
            ParentId = order.ParentOrderId;
            OcoOrderId = order.OcoOrderId;

            // ExpiryDate is written only for good-till-date orders; for any other applicability it
            // keeps its previous value.
            if (order.Applicability == OrderApplicability.GoodTillDate)
            {
                ExpiryDate = order.ExpiryDate;
            }

            Status = order.Status;
            Expiry = order.Applicability;
            TicketId = order.TicketId;
            ParentTicketId = parentOrder != null ? parentOrder.TicketId : null;

            // This must run after OrderId is assigned above, because GetBasisKey passes OrderId to
            // the parent's HasAttachedPair.
            _basisNameKey = GetBasisKey(order, parentOrder);
            ProfileName = order.ProfileName;
            _isAssociated = order.IsAssociated;

            OrderTypeName = OrdersLocalizationsHelper.OrderTypeName(LocalizationRegistry, order);

            // Knockout prices are computed only when the order has a level. The close price uses
            // the bid for an up knockout and the offer otherwise, and falls back to 0 when no
            // price is available.
            if (Market.IsKnockout)
            {
                if (order.KnockoutLevel != null)
                {
                    KnockoutLevel = order.KnockoutLevel.Value;
                    KnockoutCurrentPrice = Calculator.ComputeKnockoutPrice(Market, order.KnockoutLevel.Value, order.TriggerPrice);
                    KnockoutClosePrice = Calculator.ComputeKnockoutPrice(Market, order.KnockoutLevel.Value, Market.KnockoutInfo.IsUp() ? (Price?.Bid ?? 0) : (Price?.Offer ?? 0));
                    CloseValue = Market.FormattedKnockoutPrice(KnockoutClosePrice.Value);
                }
            }
        }

        protected override void OnCancelOrderCommand()
        {
            _tradingService.CancelPendingOrder(OrderId);
        }

        private void OnChangeOrderCommand()
        {
            // ParentId > 0 is false for null and for 0, so only a positive parent id goes to
            // ChangeAttachedOrder; HasParent, by contrast, is true for any non-null id.
            if (ParentId > 0)
            {
                _tradingService.ChangeAttachedOrder(OrderId, null);
            }
            else
            {
                _tradingService.ChangePendingOrder(OrderId, null);
            }
        }

        private bool CanRemoveAllAttachedOrdersCommand()
        {
            // Remove-all is offered only on a top-level order that has at least one child.
            return !HasParent && AttachedOrders.Count > 0;
        }

        private void OnRemoveAllAttachedOrdersCommand()
        {
            _tradingService.RemoveAllAttachedOrders(OrderId);
        }

        private void OnAmendAttachedOrdersCommand()
        {
            _tradingService.AmendPendingOrder(OrderId);
        }

        private bool CanAmendAttachedOrdersCommand()
        {
            return !HasParent;
        }

        private bool CanChangeAttachedOrderCommand()
        {
            // With the null-conditional call and GetValueOrDefault(false), a missing client
            // account does not block the command; only a confirmed cash equities account does.
            if ((_session.ActiveClientAccount?.IsCashEquitiesAccount(_session.ActiveTradingAccount)).GetValueOrDefault(false)) 
            {
                return false;
            }
            return SelectedOrder != null;
        }

        private void OnRemoveAttachedOrderCommand()
        {
            // SelectedOrder is cast to this type to reach its OrderId;
            // CanChangeAttachedOrderCommand has already required it to be non-null.
            _tradingService.RemoveAttachedOrder(((PendingOrderViewModel)SelectedOrder).OrderId);
        }

        private void OnChangeAttachedOrderCommand()
        {
            _tradingService.ChangeAttachedOrder(((PendingOrderViewModel)SelectedOrder).OrderId, null);
        }

        private void OnAttachedOrdersChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Collapses the row when the last attached order is removed; an expanded row stays
            // expanded while any children remain.
            IsAttachedOrdersExpanded = IsAttachedOrdersExpanded && AttachedOrders.Count > 0;
            OnPropertyChanged("IsExpandable", "LimitPrompt", "StopPrompt", "HasLimit", "HasStop", "LimitValue",
                "StopValue");
        }

        protected override void UpdateOrderInfo()
        {
            base.UpdateOrderInfo();
            // These self-assignments rerun the setters, so StatusName is looked up again for the
            // current language. OrderTypeName is then rebuilt from the stored flags instead of a
            // PendingOrder.
            OrderId = OrderId;
            Status = Status;
            OrderTypeName = OrdersLocalizationsHelper.OrderTypeName(LocalizationRegistry, 
                _isAssociated, 
                OrderType, 
                IsTrailing, 
                _isGuaranteed);
        }

        private string GetBasisKey(PendingOrder order, IBasicOrderDetails parentOrder)
        {
            // && binds tighter than ||, so an order in an OCO always gets the OCO key; otherwise
            // it needs a parent that reports an attached pair for this OrderId, and failing that
            // the single key is used.
            return order.InOco || parentOrder != null && parentOrder.HasAttachedPair(OrderId) ?
                OcoKey : SingleKey;
        }

        private string GetStopText(PendingOrderViewModel order)
        {
            string result = DataFormatter.FormatPrice(order.Rate, Market);
            // Trailing takes precedence over guaranteed: a trailing stop gets only the trailing
            // suffix even when guaranteed, and "(GTD)" is added only to a non-trailing guaranteed
            // stop.
            return order.IsTrailing ? 
                result + OrdersLocalizationsHelper.TrailingStopOrderShort(LocalizationRegistry) : 
                order.IsStopGuaranteed ? 
                    string.Format("{0}(GTD)", result) :
                    result;
        }

        private void BuildDescription(StringBuilder builder)
        {
            // Appends to the caller's builder with no leading or trailing separator, and the
            // prompt getters put line breaks between children. A trailing order shows the
            // trailing-stop name in place of its order type's text.
            builder.Append(IsTrailing ? OrdersLocalizationsHelper.TrailingStopOrder(LocalizationRegistry) : LocalizationRegistry.CurrentProvider.GetString(OrderType));
            builder.Append(", ");
            builder.Append(GetString(AmountKey));
            builder.Append(": ");
            builder.Append(AmountValue);
            builder.Append(", ");
            builder.Append(GetString(PriceKey));
            builder.Append(": "); 
            builder.Append(DataFormatter.FormatPrice(Rate, Market));
            builder.Append(", ");
            builder.Append(GetString(OrderIdKey));
            builder.Append(": ");
            builder.Append(TicketId);
        }
    }
}
