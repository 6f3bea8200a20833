/*
 * Pending-order row for a DMA order. Update copies a DmaPendingOrder into the shared pending-order
 * properties, and cancelling sends the client order id to the trading service. Stops, limits,
 * alerts, attached and OCO orders, trailing and parent links do not apply, so those overrides
 * return fixed empty, false or null values and their setters discard whatever is assigned.
 * Changing Status also refreshes the localized StatusName, and UpdateOrderInfo reassigns Status
 * and rebuilds OrderTypeName so both texts are looked up again.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class DmaPendingOrderViewModel : PendingOrderViewModelBase
    {
        private readonly ITradingService _tradingService;

        private string _orderId;
        private DmaOrderStatus _status;

        public string OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        public DmaOrderStatus Status
        {
            get { return _status; }
            set
            {
                Set(ref _status, value);
                // StatusName is computed after Set, from the new value, by looking up the enum's
                // integer value in the order status table; the lookup runs on every assignment,
                // even when the value is unchanged.
                StatusName = TraderLocalizationRegistry.GetLookupText(SystemLookupType.OrderStatus, (int)Status);
            }
        }

        public override string InstrumentName => Market.Name;

        public override string BasisName => GetString(SingleKey);
        public override string StopValue => string.Empty;
        public override string LimitValue => string.Empty;

        public override bool HasStop => false;
        public override bool HasLimit => false;
        public override bool HasAlerts => false;
        /// <summary>
        /// The empty setters keep these values fixed whatever a caller assigns.
        /// </summary>
        public override bool IsExpandable { get { return false; } set { } }
        public override bool IsAttachedOrdersExpanded { get { return false; } set { } }
        public override bool HasParent => false;
        public override string ParentTicketId { get { return string.Empty; } protected set { } }
        public override bool IsTrailing { get { return false; } protected set { } }
        public override bool IsOco { get { return false; } protected set { } }
        public override int? ParentId { get { return null; } set { } }
        public override int? OcoOrderId { get { return null; } set { } }

        public override string LimitPrompt => string.Empty;

        public override string StopPrompt => string.Empty;

        public DmaPendingOrderViewModel(
            ITradingService tradingService,
            ApiMarketInformationDTO market,
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            GALVENO.UI.ViewModels.Panels.GridModel gridModel,
            IPropertyRegistry propertyRegistry
            )
            : base(localizationRegistry, market, dataFormatter, gridModel, propertyRegistry)
        {
            _tradingService = tradingService;
            // The market expiry is read from the DTO once, at construction, and Update does not
            // change it.
            MarketExpiry = market.ExpiryUtc;
        }

        public void Update(DmaPendingOrder order)
        {
            MarketId = order.MarketId;
            // The client order id serves as OrderId and, a few lines below, as TicketId.
            OrderId = order.ClientOrderId;
            OrderType = order.Type;
            IsBuy = order.IsBuy;
            Amount = order.Amount;
            Rate = order.TriggerPrice;
            LastUpdateDate = order.LastChangeDate;
            // Only good-till-date orders copy an expiry date; for any other applicability the
            // previous ExpiryDate is left as it was.
            if (order.Applicability == SolnoTix.Enums.OrderApplicability.GoodTillDate)
            {
                ExpiryDate = order.ExpiryDate;
            }
            Status = order.Status;
            Expiry = order.Applicability;
            TicketId = order.ClientOrderId;
            ProfileName = order.ProfileName;
            OrderTypeName = SolnoTix.Services.Localization.OrdersLocalizationsHelper.OrderTypeName(LocalizationRegistry, false, OrderType, false, false);
        }

        /// <summary>
        /// The order is cancelled by OrderId, which Update set from ClientOrderId.
        /// </summary>
        protected override void OnCancelOrderCommand() => _tradingService.CancelDmaPendingOrder(OrderId);

        protected override void UpdateOrderInfo()
        {
            base.UpdateOrderInfo();
            OrderId = OrderId;
            OrderTypeName = SolnoTix.Services.Localization.OrdersLocalizationsHelper.OrderTypeName(LocalizationRegistry, false, OrderType, false, false);
            // Assigning Status to itself runs the setter again, so StatusName is looked up afresh.
            Status = Status;
        }
    }
}
