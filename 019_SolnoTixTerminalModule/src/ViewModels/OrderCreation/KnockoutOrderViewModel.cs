/*
 * Drives the knockout trade ticket, which is a market order whose direction comes from the
 * market's bull/bear flag rather than from the user. The constructor hands CreateRequest to the
 * margin calculator, so margin estimates and the submitted trade are built the same way.
 * SubmitRequest builds the request, sends it through the portfolio service and reports the
 * response to the dealer action tracker. A rejected response goes to the red-card callback, while
 * an accepted or pending one may be followed by associated orders. Lot label text is rebuilt
 * whenever the language changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor;
using IxneDor.Logging;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Constants;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public sealed class KnockoutOrderViewModel : MarketOrderViewModel
    {
        private readonly Origin _origin;
        private readonly IPortfolioService _portfolioService;
        private readonly IDealerActionTracker _actionTracker;

        private const string LotKey = "Lot";
        
        /// <summary>
        /// Knockout markets fix the direction, so the direction control is disabled for them; it
        /// stays enabled when Market is null or is not a knockout market.
        /// </summary>
        public bool IsDirectionEnabled => Market?.IsKnockout != true;

        /// <summary>
        /// True for every market under the ForexJp setting; otherwise ShowKOLots shows it only on
        /// FX markets, and it is hidden in all other cases.
        /// </summary>
        public bool IsLotLabelVisible
        {
            get
            {
                if (Session.ServerSettings.IsForexJp)
                {
                    return true;
                }

                if (Session.ServerSettings.ShowKOLots)
                {
                    return Market?.IsFxMarket == true;
                }

                return false;
            }
        }

        public string LotLabelConst { get; set; }

        public override bool IsHedgeVisible => false;

        public KnockoutOrderViewModel(
            ApiMarketInformationDTO market,
            Business.Storage.PropertyRegistry.IPropertyRegistry propertyRegistry,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            PriceDTO quote,
            bool isBuy,
            Origin origin,
            OrderFormSettings settings,
            IDealerActionTracker actionTracker,
            ITradingApiService tradingApiService,
            IAttachedOrdersFactory attachedOrdersFactory,
            IPortfolioService portfolioService,
            MarginCalculator marginCalculator,
            ISession session) 
            : base(market, propertyRegistry, dataFormatter, eventAggregator, localizationRegistry, quote, isBuy, origin, settings, actionTracker, tradingApiService, attachedOrdersFactory, portfolioService, marginCalculator, session)
        {
            _portfolioService = portfolioService;
            _actionTracker = actionTracker;
            _origin = origin;

            // Passes the request builder itself, not a built request, so the calculator can build
            // a fresh request from the current quote and quantity each time it needs one.
            MarginCalculator.Initialize(CreateRequest, this);

            SetTriggerPrice();
            SetLots();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            SetLots();

            OnPropertyChanged("LotLabelConst");
        }

        public override async Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard)
        {
            // The callback and expected count are set before the trade call, so the tracker knows
            // one response completes the action.
            _actionTracker.OnSuccess = onSuccess;
            _actionTracker.SetExpectedResultCount(1);

            try
            {
                // When Quote is null CreateRequest returns null, the next line throws, and the
                // catch block below reports the error.
                KnockoutPriceNewOrderDTOViewModel request = CreateRequest();
                request.Request.Id = requestId;
                request.Request.IsDmaMarket = Market.IsDMA;

                ApiTradeOrderResponseDTO response = await _portfolioService.Trade(request.Request);
                SendAnalytics(response, this);
                _actionTracker.AddTradeResponse(request.Request, response);

                // Any status other than Accepted or Pending counts as rejected and is sent to the
                // red-card callback.
                if (response.Status != InstructionStatus.Accepted && response.Status != InstructionStatus.Pending)
                {
                    onRedCard(response);

                    // Order status reasons for which a rejection expands the margin calculator;
                    // rejections with other reasons do not expand it.
                    int[] allowedStatuses = { 63, 84, 85, 86, 87, 89 };

                    if (response.Orders.Any(f => allowedStatuses.Any(o => o == f.StatusReason)))
                    {
                        IsExpandedMarginCalculator = true;
                    }
                }

                // Associated orders are sent only after an accepted or pending trade, and only
                // when the form settings enable them.
                if (response.Status == InstructionStatus.Accepted || response.Status == InstructionStatus.Pending)
                {
                    if (Settings.IsAssociatedOrdersEnabled)
                    {
                        await HandleAssociatedOrder();
                    }
                }
            }
            catch (Exception e)
            {
                _actionTracker.ProcessResult(true);
                EventAggregator.SendTradeErrorNotification(e.ToErrorDTO());
            }
        }

        private KnockoutPriceNewOrderDTOViewModel CreateRequest()
        {
            if (Quote == null)
            {
                return null;
            }

            var request = new KnockoutPriceNewOrderDTOViewModel
            {
                Request = new NewTradeOrderRequestDTO
                {
                    AuditId = Quote.AuditId,
                    MarketId = Market.MarketId,
                    Quantity = QuantityModel.Value.GetValueOrDefault(),
                    AutoRollover = false,
                    Direction = Market.KnockoutInfo.BullBear == BullBear.Bull ? OrderDirection.Buy : OrderDirection.Sell,
                    BidPrice = Quote.Bid,
                    OfferPrice = Quote.Offer,
                    OriginInfo = new OriginInfo(_origin),
                    IfDone = AttachedOrders.CreateKnockoutGatewayIfDone(this),
                    AllocationProfileId = Profile?.Id,
                },

                KnockoutPrice = KnockoutOpenPrice,
                Market = Market,
                AccountCurrency = Session.ActiveClientAccount.ClientAccountCurrency
            };

            return request;
        }

        private void SetLots()
        {
            // The interpolated 1 yields text such as "1 Lot = 10,000" with the lot word localized.
            LotLabelConst = $"{1} {GetString(LotKey, false)} = 10,000";
        }
    }
}
