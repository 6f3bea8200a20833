/*
 * View model for a new entry order. It sends a stop/limit order request, optionally with an
 * attached OCO order, through the trading service. As an alternative it builds and sends a DMA
 * order. Direction changes and hedging are switched on at construction. Standard results go
 * through OnCommandCompleted, with an analytics sender passed in, while DMA results go straight to
 * the caller's callbacks.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class EntryOrderViewModel:OrderViewModel, IOrderViewModel
    {
        /// <summary>
        /// Localization key for the form title returned by Name.
        /// </summary>
        internal const string EntryTitleKey = "NewMultipleEntryOrder";

        public bool CanChangeDirection { get; set; }
        public override string Name
        {
            get
            {
                return GetString(EntryTitleKey);
            }
        }

        public override TradingEventAction TradingAction
        {
            get { return TradingEventAction.OpenOrder; }
        }

        public EntryOrderViewModel(ApiMarketInformationDTO market, ITradingApiService tradingApiService,
            IDataFormatter dataFormatter, IEventAggregator eventAggregator, 
            ITraderLocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry,  OrderFormSettings orderFormSettings,
            IAttachedOrdersFactory attachedOrdersFactory, PriceDTO quote, bool isBuy)
            : base(market, tradingApiService, dataFormatter, eventAggregator, localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, quote, isBuy)
        {
            CanChangeDirection = true;
            IsHedgeEnabled = true;
        }
        
        /// <summary>
        /// Sends the entry order alone, with no OCO part, and reports analytics as this instance.
        /// </summary>
        public override Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard)
        {
            return SubmitRequest(requestId, null, onSuccess, onError, onRedCard, this);
        }
        
        /// <summary>
        /// Does nothing on a non-DMA market: no request is sent and no callback runs. A response
        /// counts as success only when Success is true and StatusReasonId equals 1; anything else
        /// goes to onRedCard. Exceptions from building or sending, including an unmapped
        /// applicability, reach onError.
        /// </summary>
        public override async Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard)
        {
            try
            {
                if (Market.IsDMA)
                {
                    var tradeRequest = CreateDmaRequest();
                    var result = await TradingApiService.NewDmaOrder(tradeRequest);

                    if (!result.Success || result.StatusReasonId != 1)
                    {
                        onRedCard(result);
                    }
                    else
                    {
                        onSuccess();
                    }
                }
            }
            catch (Exception ex)
            {
                onError(ex.ToErrorDTO());
            }
        }
        
        /// <summary>
        /// Builds the request from the form state via CreateDto. An OCO request is given the main
        /// order's applicability and expiry, so both legs share the same lifetime. Exceptions
        /// thrown while sending, or inside OnCommandCompleted, are passed to onError instead of
        /// propagating.
        /// </summary>
        public async Task SubmitRequest(Guid requestId, NewStopLimitOrderRequestDTO ocoOrderRequest, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard, AnalyticsOrderViewModel sender)
        {
            var result = CreateDto<NewStopLimitOrderRequestDTO>(requestId);
            
            result.IsDmaMarket = Market.IsDMA;
            
            if (ocoOrderRequest != null)
            {
                ocoOrderRequest.Applicability = result.Applicability;
                ocoOrderRequest.ExpiryDateTimeUTC = result.ExpiryDateTimeUTC;
                result.OcoOrder = ocoOrderRequest;
            }

            try
            {
                OnCommandCompleted(await TradingApiService.Order(result), onSuccess, onRedCard, sender);
            }
            catch (Exception ex)
            {
                onError(ex.ToErrorDTO());
            }
        }

        private NewDmaOrderRequestDTO CreateDmaRequest()
        {
            var date = DateTime.UtcNow;
            // The order is a Stop when a trigger price is set and lies on the far side of the
            // market for the direction, otherwise a Limit, including when there is no trigger
            // price. Example: buying with offer 100, a trigger of 99 gives Stop and a trigger of
            // 101 gives Limit.
            var type = TriggerPrice != null && ((IsBuy && TriggerPrice <= Quote.Offer)
                       || (!IsBuy && TriggerPrice >= Quote.Bid))
                ? OrderType.Stop : OrderType.Limit;

            int tempOrderApplicability;
            // Maps the selected applicability to the numeric code sent as TimeInForce; any other
            // value throws.
            switch (SelectedApplicability)
            {
                case OrderApplicability.GoodTillCancelled:
                    tempOrderApplicability = 6;
                    break;
                case OrderApplicability.GoodForDay:
                    tempOrderApplicability = 1;
                    break;
                case OrderApplicability.GoodTillDate:
                    tempOrderApplicability = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // ClientOrderId is built from the UTC time down to milliseconds, so two requests built
            // in the same millisecond get the same id. A missing quantity is sent as 0.
            // ExpireDateTime is sent only when the expiry field is visible and has a value.
            var request = new NewDmaOrderRequestDTO
            {
                OrderStrategy = 0,
                Order = new NewDmaOrderRequestDTO.NewDmaOrderDTO
                {
                    MarketId = Market.MarketId,
                    OrderQty = QuantityModel.Value.GetValueOrDefault(),
                    Price = type == OrderType.Limit ? null : TriggerPrice,
                    StopPrice = type != OrderType.Limit ? null : TriggerPrice,
                    ClientOrderId = "AP." + $"{date:yyMMddHHmmssfff}",
                    BuySell = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                    OrderType = type == OrderType.Stop ? "2" : "3",
                    TimeInForce = tempOrderApplicability.ToString(),
                    ExpireTimeMs = null,
                    ExpireDateTime = IsExpiryDateVisible && ExpiryDate.HasValue
                            ? ExpiryDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                            : null,
                    TransactionDateTime = date.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
                }
            };

            // A selected hedge lets the DMA order hold long and short positions.
            if (IsHedgeSelected)
            {
                request.Order.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            return request;
        }
    }
}
