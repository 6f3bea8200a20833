/*
 * Combines two order view models into one one-cancels-other ticket: a primary Order and an
 * opposing OcoOrder that share amount, quote and profile but trade in opposite directions. Most
 * setters here pass each value on to both legs, and trigger prices are placed on either side of
 * the current quote. Only the primary leg's events are subscribed, so hedge and applicability
 * choices flow one way to the second leg and collapse changes are re-raised from this object. Both
 * legs must be assigned before the mirrored members, trigger logic or submission are used, since
 * those dereference both legs unchecked.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.Interfaces;

using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OcoOrderViewModel : AnalyticsOrderViewModel, IOrderViewModelBase
    {
        internal const string TitleKey = "NewMultipleOcoOrder";

        private IOrderViewModel _order;
        public virtual IOrderViewModel Order
        {
            get { return _order; }
            // The outgoing leg is unhooked before replacement so a discarded view model can no
            // longer push hedge, applicability or collapse changes into this ticket.
            internal set
            {
                if (_order != null)
                {
                    RemoveModel(_order);
                    _order.IsCollapsedChanged -= OnIsCollapsedChanged;
                    _order.IsSelectedApplicabilityChanged -= OnSelectedApplicabilityChanged;
                    _order.HedgeChanged -= OnHedgeChanged;
                }
                Set(ref _order, value);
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
        /// Copies hedge selection one way, from Order to OcoOrder; the null check covers the event
        /// arriving before OcoOrder is assigned.
        /// </summary>
        private void OnHedgeChanged(object sender, EventArgs e)
        {
            if (OcoOrder != null)
            {
                OcoOrder.IsHedgeSelected = Order.IsHedgeSelected;
            }
        }

        private IOrderViewModel _ocoOrder;
        public IOrderViewModel OcoOrder
        {
            get { return _ocoOrder; }
            internal set
            {
                if (_ocoOrder != null) RemoveModel(_ocoOrder);
                Set(ref _ocoOrder, value);
                if (value != null)
                {
                    AddModel(value);
                    // The second leg's attached-orders expander is hidden; collapse for it is
                    // driven from OnIsCollapsedChanged instead.
                    value.AttachedOrders.IsExpanderButtonHidden = true;
                }
            }
        }

        /// <summary>
        /// The quote goes straight into the field and is not pushed to the legs, which are assigned
        /// later through the internal setters; only the Quote setter forwards it.
        /// </summary>
        public OcoOrderViewModel(ApiMarketInformationDTO market, IEventAggregator eventAggregator, ITraderLocalizationRegistry localizationRegistry, PriceDTO quote, IDataFormatter dataFormatter) : base(localizationRegistry, eventAggregator, market, dataFormatter)
        {
            _quote = quote;
        }

        public virtual bool IfDoneTextVisible
        {
            get { return false; }
        }

        public virtual bool IsCollapsed
        {
            // Collapse state is read from the primary leg alone.
            get { return Order.IsCollapsed; }
        }

        public event EventHandler IsCollapsedChanged;

        public string Name
        {
            get { return GetString(TitleKey); }
        }

        public virtual bool IsBuy
        {
            get { return Order.IsBuy; }
            set
            {
                Order.IsBuy = value;
                // The second leg always takes the opposite direction, so a buy primary pairs with
                // a sell OcoOrder.
                OcoOrder.IsBuy = !value;
            }
        }

        public decimal? Amount
        {
            get { return Order.Amount; }
            set
            {
                Order.Amount = value;
                OcoOrder.Amount = value;
            }
        }
        private PriceDTO _quote;

        public decimal? TriggerPrice
        {
            get { return Order.TriggerPrice; }
            set
            {
                // Clearing the trigger clears both legs.
                if (value == null)
                {
                    Order.TriggerPrice = null;
                    OcoOrder.TriggerPrice = null;
                    return;
                }

                var triggerPrice = value.Value;

                // Without a quote a non-null trigger is ignored and neither leg changes.
                if (_quote == null)
                {
                    return;
                }

                var ocoPriceDifferenceOffer = Math.Abs(triggerPrice - _quote.Offer);
                var ocoPriceDifferenceBid = Math.Abs(triggerPrice - _quote.Bid);

                // With Bid 99 and Offer 101 on a buy, a trigger of 105 gives Order 105 and
                // OcoOrder 99 − 6 = 93; a trigger of 95 gives Order 101 + 6 = 107 and OcoOrder 95.
                // The primary leg ends at or above the offer and the second at or below the bid,
                // the mirrored one moved by the same distance.
                if (Order.IsBuy)
                {
                    Order.TriggerPrice = triggerPrice > _quote.Offer ? triggerPrice : _quote.Offer + ocoPriceDifferenceOffer;
                    OcoOrder.TriggerPrice = triggerPrice > _quote.Bid ? _quote.Bid - ocoPriceDifferenceBid : triggerPrice;
                }
                else
                {
                    // Selling uses the sides the other way round: the primary ends at or above the
                    // bid and the second leg at or below the offer.
                    Order.TriggerPrice = triggerPrice > _quote.Bid ? triggerPrice : _quote.Bid + ocoPriceDifferenceBid;
                    OcoOrder.TriggerPrice = triggerPrice > _quote.Offer ? _quote.Offer - ocoPriceDifferenceOffer : triggerPrice;
                }
            }
        }

        public PriceDTO Quote
        {
            get { return _quote; }
            set
            {
                _quote = value;
                Order.Quote = _quote;
                OcoOrder.Quote = _quote;
            }
        }

        /// <summary>
        /// Submission runs through the primary leg, which is handed the second leg's stop-limit
        /// request built with the same request id, plus this ticket.
        /// </summary>
        public Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard) =>
            Order.SubmitRequest(requestId, OcoOrder.CreateDto<NewStopLimitOrderRequestDTO>(requestId), onSuccess, onError, onRedCard, this);

        /// <summary>
        /// OCO orders are not offered on DMA markets.
        /// </summary>
        public Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard)
        {
            throw new NotSupportedException();
        }

        public override TradingEventAction TradingAction => TradingEventAction.OpenOcoOrder;

        public decimal? KnockoutLevel { get; set; }
        public decimal? KnockoutOpenPrice { get; set; }
        public decimal? KnockoutClosePrice { get; set; }
        public bool IsUpdateOrder { get; set; }
        public int? PriceTolerance { get; set; }

        private Profile _profile;
        /// <summary>
        /// Market changes are forwarded to both legs.
        /// </summary>
        public void OnMarketChanged()
        {
            Order.OnMarketChanged();
            OcoOrder.OnMarketChanged();
        }

        public void AfterModelInitialized()
        {
            
        }

        public Profile Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;
                Order.Profile = value;
                OcoOrder.Profile = value;
            }
        }
        /// <summary>
        /// The `as` casts yield null for any leg that is not a SingleOrderViewModel.
        /// </summary>
        protected override DealTicketSubmittedAnalytics GetAnalytics(string resultedAction)
           => new OrderSubmittedAnalytics(resultedAction, Market, Order as SingleOrderViewModel, OcoOrder as SingleOrderViewModel);


        /// <summary>
        /// The second leg's attached orders are told of the change first, then IsCollapsed is
        /// announced and the event is relayed with this ticket as sender.
        /// </summary>
        private void OnIsCollapsedChanged(object sender, EventArgs args)
        {
            OcoOrder.AttachedOrders.RaiseCollapsedChanged();

            var handler = IsCollapsedChanged;
            OnPropertyChanged(nameof(IsCollapsed));

            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applicability is copied one way from the primary leg, guarded like the hedge handler
        /// against an unassigned OcoOrder.
        /// </summary>
        private void OnSelectedApplicabilityChanged(object sender, EventArgs e)
        {
            if (OcoOrder != null)
            {
                OcoOrder.SelectedApplicability = Order.SelectedApplicability;
            }
        }
    }
}
