/*
 * Loads an existing pending entry or stop order into the OrderViewModel form for editing and sends
 * the amendment. The constructor copies the order's id, price, applicability, expiry, amount and
 * if-done orders, and derives IsStop and which trigger-limit hint to show. Because OrderId is
 * nonzero, range and validity checks follow the edit rules. SubmitRequest builds an
 * UpdateStopLimitOrderRequestDTO, can embed an OCO leg whose applicability and expiry are forced
 * to match, calls TradingApiService.UpdateOrder, and routes the outcome to OnCommandCompleted or
 * to onError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Monads;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// Order model for api
    /// </summary>
    public class PendingOrderViewModel : OrderViewModel
    {
        #region Fields

        /// <summary>
        /// Localisation key for the form title.
        /// </summary>
        internal const String TitleKey = "EditMultipleEntryOrder";
        /// <summary>
        /// Property name raised when the applicability changes, because expiry visibility depends
        /// on it.
        /// </summary>
        internal const String IsExpiryDateVisibleNames = nameof(IsExpiryDateVisible);
        private Boolean _isMaxPriceVisible;
        private Boolean _isMinPriceVisible;

        #endregion

        public Boolean IsMaxPriceVisible
        {
            get { return _isMaxPriceVisible; }
            set { Set(ref _isMaxPriceVisible, value); }
        }

        public Boolean IsMinPriceVisible
        {
            get { return _isMinPriceVisible; }
            set { Set(ref _isMinPriceVisible, value); }
        }

        /// <summary>
        /// Order form name
        /// </summary>
        public override String Name
        {
            get { return GetString(TitleKey); }
        }

        public override TradingEventAction TradingAction
        {
            get { return TradingEventAction.AmendOrder; }
        }

        /// <summary>
        /// Order model that will be converted to dto
        /// </summary>
        public PendingOrderViewModel(ApiMarketInformationDTO market,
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
            : base(market, tradingApiService, dataFormatter, eventAggregator, 
            localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, 
            quote, order.IsBuy)
        {
            // Order data
            OrderId = order.OrderId;
            TriggerPrice = order.TriggerPrice;
            // Goes through the base setter, which also sets the expiry-required flag; the stored
            // date is applied on the next line.
            SelectedApplicability = order.Applicability;
            ExpiryDate = order.ExpiryDate;
            // IsStop feeds the edit-rule range and validity calculations in OrderViewModel.
            IsStop = order.Type == OrderType.Stop;
            // Buy limits and sell stops show the min hint; buy stops and sell limits show the max
            // hint. Exactly one of the two is visible.
            IsMinPriceVisible = (order.Type == OrderType.Limit && order.IsBuy) || (order.Type == OrderType.Stop && !order.IsBuy);
            IsMaxPriceVisible = !IsMinPriceVisible;
            QuantityModel.Value = order.Amount;
            AttachedOrders.SetIfDone(order.IfDone, attachedOrderId, attachedOrderPrice);

            // For associated orders, the quantity is locked and the first attached order's stop
            // and limit cannot change their enabled state.
            if (order.IsAssociated)
            {
                QuantityModel.IsEnabled = false;

                AttachedOrders.Models
                    .FirstOrDefault()
                    .Do(model =>
                    {
                        model.StopModel.Do(e => e.CanIsEnabledChanged = false);
                        model.LimitModel.Do(e => e.CanIsEnabledChanged = false);
                    });
            }

            // When an attached order id is supplied, this form starts inactive.
            if (attachedOrderId.HasValue)
            {
                this.IsActive = false;
            }

            this.IsApplicabilityVisible = true;
            // The hedge choice is restored from the order's position method, but it cannot be
            // changed on edit.
            this.IsHedgeSelected = order.PositionMethodId == OrderPositionMethodType.LongAndShort;
            this.IsHedgeEnabled = false;
        }

        /// <summary>
        /// Calls Api method
        /// </summary>
        public override Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard)
        {
            // A plain edit sends no OCO leg and reports analytics for itself.
            return SubmitRequest(requestId, ocoOrder: null, onSuccess: onSuccess, onError: onError, onRedCard: onRedCard, sender: this);
        }

        public async Task SubmitRequest(Guid requestId, NewStopLimitOrderRequestDTO ocoOrder, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard, AnalyticsOrderViewModel sender)
        {
            UpdateStopLimitOrderRequestDTO dto = this.CreateDto<UpdateStopLimitOrderRequestDTO>(requestId);

            dto.OrderId = OrderId;

            dto.OcoOrder = ocoOrder;
            // The DMA flag is taken from the market, so the update request carries it for the
            // server.
            dto.IsDmaMarket = this.Market.IsDMA;

            if (ocoOrder != null)
            {
                // The OCO leg inherits the primary's applicability and expiry, replacing whatever
                // its own form held.
                ocoOrder.Applicability = dto.Applicability;
                ocoOrder.ExpiryDateTimeUTC = dto.ExpiryDateTimeUTC;
            }

            try
            {
                // The try also covers OnCommandCompleted, so an exception thrown inside onSuccess
                // or onRedCard is reported through onError as well.
                OnCommandCompleted(await TradingApiService.UpdateOrder(dto), onSuccess, onRedCard, sender);
            }
            catch (Exception exception)
            {
                onError(exception.ToErrorDTO());
            }
        }

        protected override void OnSelectedApplicabilityChanged()
        {
            base.OnSelectedApplicabilityChanged();
            // The base call re-evaluates validity; expiry visibility is announced as well because
            // it depends on the applicability.
            OnPropertyChanged(IsExpiryDateVisibleNames);
        }
    }
}
