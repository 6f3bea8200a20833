/*
 * Edits a pending order together with its one-cancels-other partner by wrapping two
 * PendingOrderViewModel instances. Order is the primary leg. IsBuy, Amount, Quote and market
 * changes are pushed to both legs, and the OCO leg gets the opposite direction. Events raised by
 * Order copy its applicability and hedge selection onto OcoOrder, and its collapse changes are
 * forwarded. On submit, a DTO is built from OcoOrder and handed to Order.SubmitRequest, which
 * sends a single update request that carries both legs.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// View model for pending OCO order.
    /// </summary>
    public class PendingOcoOrderViewModel : AnalyticsOrderViewModel, IOrderViewModelBase
    {
        /// <summary>
        /// Localisation key for Name.
        /// </summary>
        private const String TitleKey = "EditMultipleOcoOrder";
        
        private PendingOrderViewModel _order;
        private PendingOrderViewModel _ocoOrder;
        /// <summary>
        /// Kept here as well as pushed into both legs, so the getter returns what was last
        /// assigned.
        /// </summary>
        private PriceDTO _quote;
        
        /// <summary>
        /// Initial order in OCO
        /// </summary>
        public PendingOrderViewModel Order 
        {
            get { return _order; }
            private set
            {
                // Handlers are detached from the old order, so a replaced model no longer drives
                // this wrapper.
                if (_order != null)
                {
                    RemoveModel(_order);
                    _order.IsCollapsedChanged -= OnIsCollapsedChanged;
                    _order.IsSelectedApplicabilityChanged -= OnSelectedApplicabilityChanged;
                    _order.HedgeChanged -= OnHedgeChanged;
                }

                Set(ref _order, value, "Order");

                // Only the primary leg is subscribed to; changes made directly on OcoOrder are not
                // mirrored back.
                if (value != null)
                {
                    AddModel(value);
                    value.IsCollapsedChanged += OnIsCollapsedChanged;
                    value.IsSelectedApplicabilityChanged += OnSelectedApplicabilityChanged;
                    value.HedgeChanged += OnHedgeChanged;
                }
            }
        }

        /// <summary>
        /// OCO order
        /// </summary>
        public PendingOrderViewModel OcoOrder 
        {
            get { return _ocoOrder; }
            private set
            {
                if (_ocoOrder != null)
                {
                    RemoveModel(_ocoOrder);
                }

                Set(ref _ocoOrder, value, "OcoOrder");

                if (value != null)
                {
                    AddModel(value);
                    // The OCO leg's attached-orders expander button is hidden.
                    value.AttachedOrders.IsExpanderButtonHidden = true;
                }
            }
        }

        public PendingOcoOrderViewModel(
            ApiMarketInformationDTO market,
            ITradingApiService tradingApiService,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator, 
            ITraderLocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry, 
            OrderFormSettings orderFormSettings,
            IAttachedOrdersFactory attachedOrdersFactory,
            PriceDTO quote,
            PendingOrder order,
            Int32? attachedOrderId, 
            Decimal? attachedOrderPrice) 
            : base(localizationRegistry, eventAggregator, market, dataFormatter)
        {
            // Order is assigned first, and its setter subscribes handlers that touch OcoOrder.
            // OnHedgeChanged and OnSelectedApplicabilityChanged null-check OcoOrder because it is
            // still unset at this point.
            Order = new PendingOrderViewModel(market, tradingApiService, dataFormatter, eventAggregator, 
                localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, 
                quote, order, attachedOrderId, attachedOrderPrice);
            // order.OcoOrder must be non-null, since the leg's constructor reads its fields. A
            // hidden applicability combo also makes IsExpiryDateVisible false on this leg, so it
            // never demands an expiry date of its own.
            OcoOrder = new PendingOrderViewModel(market, tradingApiService, dataFormatter, eventAggregator, 
                localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, 
                quote, order.OcoOrder, attachedOrderId, attachedOrderPrice)
            {
                IsApplicabilityVisible = false,
                IsActive = false
            };
        }

        /// <summary>
        /// Gets whether the order placement is minimized.
        /// </summary>
        public Boolean IsCollapsed
        {
            // Counts as collapsed only when both legs are collapsed.
            get { return Order.IsCollapsed && OcoOrder.IsCollapsed; }
        }

        /// <summary>
        /// Will be raised when order placement is collapsed or restored.
        /// </summary>
        public event EventHandler IsCollapsedChanged;

        /// <summary>
        /// Name of order placement.
        /// </summary>
        public String Name
        {
            get { return GetString(TitleKey); }
        }
        
        /// <summary>
        /// Gets or sets whether order is "buy". When combined with <see cref="TriggerPrice"/> represents a rate at which the trader can transact.
        /// </summary>
        /// <seealso cref="TriggerPrice"/>
        public Boolean IsBuy
        {
            get { return Order.IsBuy; }
            set
            {
                Order.IsBuy = value;
                // The OCO leg always takes the opposite side: setting buy makes the partner a
                // sell.
                OcoOrder.IsBuy = !value;
            }
        }
        
        /// <summary>
        /// Order amount.
        /// </summary>
        public Decimal? Amount
        {
            get { return Order.Amount; }
            set
            {
                Order.Amount = value;
                // Both legs always carry the same amount.
                OcoOrder.Amount = value;
            }
        }
        
        /// <summary>
        /// The price to transact one unit of the market. When combined with <see cref="IsBuy"/> represents a break point at which the trader can transact.
        /// </summary>
        /// <seealso cref="IsBuy"/>
        public Decimal? TriggerPrice 
        {
            get { return Order.TriggerPrice; }
            // Only the primary leg's trigger price is exposed; the OCO leg keeps its own.
            set { Order.TriggerPrice = value; }
        }

        /// <summary>
        /// Quote for order.
        /// </summary>
        public PriceDTO Quote 
        {
            get { return _quote; }
            set
            {
                _quote = value;
                Order.Quote = value;
                OcoOrder.Quote = value;
            }
        }

        /// <summary>
        /// Calls Api method
        /// </summary>
        public Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard)
        {
            // The OCO DTO shares the request id. Order.SubmitRequest then overwrites its
            // applicability and expiry with the primary's values before sending.
            NewStopLimitOrderRequestDTO ocoOrder = this.OcoOrder.CreateDto<NewStopLimitOrderRequestDTO>(requestId);
            return this.Order.SubmitRequest(requestId, ocoOrder, onSuccess, onError, onRedCard, this);
        }

        public Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard)
        {
            // DMA submission is not offered for OCO edits; calling it always throws.
            throw new NotSupportedException();
        }

        public override TradingEventAction TradingAction
        {
            get { return TradingEventAction.AmendOcoOrder; }
        }

        public Decimal? KnockoutLevel { get; set; }

        public Decimal? KnockoutOpenPrice { get; set; }

        public Decimal? KnockoutClosePrice { get; set; }

        public bool IsUpdateOrder { get; set; }

        public Int32? PriceTolerance { get; set; }

        #region IOrderViewModelBase

        public void OnMarketChanged()
        {
            this.Order.OnMarketChanged();
            this.OcoOrder.OnMarketChanged();
        }

        #endregion

        #region IViewModelBase

        public void AfterModelInitialized()
        {
            
        }

        #endregion

        /// <summary>
        /// Gets or sets hedging setting.
        /// </summary>
        public Profile Profile { get; set; }

        private void OnHedgeChanged(object sender, EventArgs e)
        {
            if (this.OcoOrder != null)
            {
                // Copies the primary's hedge choice onto the OCO leg, so both legs use the same
                // position method when their DTOs are built.
                this.OcoOrder.IsHedgeSelected = this.Order.IsHedgeSelected;
            }
        }

        private void OnIsCollapsedChanged(Object sender, EventArgs args)
        {
            // The leg's attached orders are notified first, then IsCollapsed is announced before
            // the event. The handler is copied to a local first, so the null check and the call
            // see the same delegate.
            this.OcoOrder.AttachedOrders.RaiseCollapsedChanged();
            EventHandler handler = this.IsCollapsedChanged;
            this.OnPropertyChanged(nameof(this.IsCollapsed));
            handler?.Invoke(this, EventArgs.Empty);
        }

        private void OnSelectedApplicabilityChanged(object sender, EventArgs e)
        {
            if (this.OcoOrder != null)
            {
                // Copies the primary's applicability to the OCO leg. Nothing subscribes to
                // OcoOrder's own change event, so this does not loop back.
                this.OcoOrder.SelectedApplicability = this.Order.SelectedApplicability;
            }
        }

        protected override DealTicketSubmittedAnalytics GetAnalytics(string resultedAction)
        {
            // Analytics for an OCO edit report both legs.
            return new OrderSubmittedAnalytics(resultedAction, this.Market, this.Order, this.OcoOrder);
        }
    }
}
