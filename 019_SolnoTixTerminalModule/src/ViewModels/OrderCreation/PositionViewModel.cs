/*
 * Edits an existing open position through the inherited order form. Initialize copies the
 * position's order id, rollover flag, trigger price, amount, margin and attached stop/limit into
 * the form. It also subscribes to the position's property changes so margin and currency stay
 * current. SubmitRequest first cancels any associated stop or limit the user switched off, then
 * sends an update-trade request built from the attached orders, the quote and the stored position.
 * The last server response decides whether the success, red-card or error callback runs.
 * Initialize must run before SubmitRequest, which reads the stored position.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using Prism.Events;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class PositionViewModel : TradeViewModel
    {
        #region Private Fields

        /// <summary>
        /// Localization key that Name resolves to the form title.
        /// </summary>
        private const string TitleKey = "EditMultipleMarketOrder";

        /// <summary>
        /// Set by Initialize; SubmitRequest reads its amount and position method id, and the change
        /// handler reads its margin and equity.
        /// </summary>
        private SolnoTix.Services.Portfolio.Positions.OpenPositionBase _position;
        /// <summary>
        /// Order id of the position being amended, sent as OrderId in the update request.
        /// </summary>
        private int _orderId;

        #endregion Private Fields

        #region Public Properties

        public override string Name => GetString(TitleKey);

        public override SolnoTix.Services.Enums.TradingEventAction TradingAction => SolnoTix.Services.Enums.TradingEventAction.AmendPosition;

        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        protected IPortfolioService PortfolioService { get; }

        #endregion Public Properties

        #region Constructors

        public PositionViewModel(
            SolnoTix.Services.DataObjects.ApiMarketInformationDTO market,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            Business.Storage.PropertyRegistry.IPropertyRegistry propertyRegistry,
            PriceDTO quote,
            bool isBuy,
            ITradingApiService tradingApiService,
            OrderFormSettings settings,
            AttachedOrders.IAttachedOrdersFactory attachedOrdersFactory,
            IPortfolioService portfolioService)
            : base(
                  market,
                  tradingApiService,
                  dataFormatter,
                  eventAggregator,
                  localizationRegistry,
                  propertyRegistry,
                  settings,
                  attachedOrdersFactory,
                  quote,
                  isBuy)
        {
            PortfolioService = portfolioService;
            // The hedge option starts hidden here; a later OnOrderFormSettingsChanged call sets it
            // again from the FIFO flag in the settings.
            IsHedgeVisible = false;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// A non-null attachedOrderId leaves the form inactive, and the id and price are only
        /// passed on to the attached orders when associated orders are disabled.
        /// </summary>
        public virtual void Initialize(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice)
        {
            _position = position;

            OrderId = position.OrderId;
            AutoRolloverEnabled = position.AutoRollover;
            // For a knockout position the direction is forced to buy and the trigger price is
            // converted with the market and knockout level, so the form shows a knockout price
            // rather than the raw trigger.
            if (Market != null && Market.IsKnockout && position.KnockoutLevel.HasValue)
            {
                IsBuy = true;
                TriggerPrice = GetKnockoutPrice(position.TriggerPrice, position.KnockoutLevel.Value, Market);
            }
            else
            {
                TriggerPrice = position.TriggerPrice;
            }

            // Amount writes into the quantity model, which reformats its text and raises validity
            // and amount-changed notifications.
            Amount = position.Amount;

            // With associated orders enabled, the stop and limit are handled as separate
            // associated orders in SubmitRequest, so the position's own if-done is not loaded.
            if (!Settings.IsAssociatedOrdersEnabled)
            {
                AttachedOrders.SetIfDone(position.IfDone, attachedOrderId, attachedOrderPrice);
            }

            // Seeds margin and currency once; later values arrive through
            // position_PropertyChanged.
            if (position.TradeMargin != null)
            {
                MarginRequirement = position.TradeMargin.MarginRequirementConverted;
                Currency = position.TradeMargin.MarginRequirementConvertedCurrencyISOCode;
            }

            // Keeps margin and currency in step with the live position object.
            position.PropertyChanged += position_PropertyChanged;

            if (attachedOrderId.HasValue)
            {
                IsActive = false;
            }
        }

        /// <summary>
        /// Any exception, including one from the server calls, is turned into an ErrorDTO and
        /// passed to onError. Statuses other than Accepted or Pending go to onRedCard.
        /// </summary>
        public override async System.Threading.Tasks.Task SubmitRequest(
            Guid requestId,
            Action onSuccess,
            Action<SolnoTix.Services.DataObjects.ErrorDTO> onError,
            Action<SolnoTix.Services.DataObjects.Responses.ApiTradeOrderResponseDTO> onRedCard)
        {
            try
            {
                // These flags record which associated legs were cancelled, so the if-done sent
                // afterwards leaves them out.
                var isAssociatedStopDeleted = false;
                var isAssociatedLimitDeleted = false;
                // Holds the latest server reply. If no call is made it stays null, and null is
                // treated as success.
                SolnoTix.Services.DataObjects.Responses.ApiTradeOrderResponseDTO response = null;

                if (Settings.IsAssociatedOrdersEnabled)
                {
                    // Only the first attached-order model is compared with the associated orders.
                    var attached = AttachedOrders.Models.FirstOrDefault();
                    if (attached != null)
                    {
                        SolnoTix.Services.DataObjects.ApiIfDoneDTO associated = PortfolioService.FindAssociatedOrders(MarketId);
                        if (associated != null)
                        {
                            if (!attached.LimitModel.IsEnabled && associated.Limit != null) //delete limit
                            {
                                // A rejected limit cancellation is reported at once. A successful
                                // one may be overwritten by the stop cancellation result.
                                response = await TradingApiService.CancelOrder(associated.Limit.OrderId, MarketId, Market.IsDMA);
                                if (response != null
                                    && (response.Status != SolnoTix.Services.Enums.InstructionStatus.Accepted)
                                    && (response.Status != SolnoTix.Services.Enums.InstructionStatus.Pending))
                                {
                                    SendAnalytics(response, this);
                                    onRedCard.Invoke(response);
                                    return;
                                }
                                isAssociatedLimitDeleted = true;
                            }
                            // The stop cancellation result is not checked here. It stays in
                            // response and is judged at the end, unless an update call replaces
                            // it.
                            if (!attached.StopModel.IsEnabled && associated.Stop != null)
                            {
                                response = await TradingApiService.CancelOrder(associated.Stop.OrderId, MarketId, Market.IsDMA); //delete stop
                                isAssociatedStopDeleted = true;
                            }
                        }
                    }
                }

                // If the attached orders yield no if-done entries, no update is sent and only a
                // cancellation reply, if any, decides the outcome.
                var ifDone = AttachedOrders.CreateGatewayIfDone();
                if (ifDone.IsNotEmpty())
                {
                    // Removes a leg that was just cancelled from the first entry, so the update
                    // request does not include it.
                    if (isAssociatedStopDeleted)
                    {
                        ifDone[0].Stop = null;
                    }

                    if (isAssociatedLimitDeleted)
                    {
                        ifDone[0].Limit = null;
                    }

                    // With both legs cancelled, the request carries a null IfDone.
                    if (isAssociatedLimitDeleted && isAssociatedStopDeleted)
                    {
                        ifDone = null;
                    }

                    // Quantity and PositionMethodId come from the stored position, not from the
                    // form. Direction follows the market's bull or bear side on knockout markets
                    // (Bull gives Buy, anything else Sell); on other markets it follows IsBuy.
                    var request = new SolnoTix.Services.DataObjects.Requests.UpdateTradeOrderRequestDTO
                    {
                        MarketId = Market.MarketId,
                        AuditId = Quote.AuditId,
                        AutoRollover = AutoRolloverEnabled,
                        OrderId = OrderId,
                        BidPrice = Quote.Bid,
                        OfferPrice = Quote.Offer,
                        Quantity = _position.Amount,
                        IfDone = ifDone,
                        Id = requestId,
                        PositionMethodId =_position.PositionMethodId,
                        IsDmaMarket = Market.IsDMA,
                        Direction = (Market.IsKnockout
                                        ? Market.KnockoutInfo.BullBear == BullBear.Bull ? SolnoTix.Enums.OrderDirection.Buy : SolnoTix.Enums.OrderDirection.Sell
                                        : IsBuy ? SolnoTix.Enums.OrderDirection.Buy : SolnoTix.Enums.OrderDirection.Sell)
                    };

                    response = await TradingApiService.UpdateTrade(request);
                }

                // A null reply means nothing was sent, or the last call returned null; both count
                // as success.
                if (response == null)
                {
                    onSuccess.Invoke();
                    return;
                }

                // Analytics are sent for every non-null final reply, whether it is accepted or
                // rejected.
                SendAnalytics(response, this);

                // A pending result counts as success. Any other status is shown to the user as a
                // red card.
                if ((response.Status != SolnoTix.Services.Enums.InstructionStatus.Accepted)
                    && (response.Status != SolnoTix.Services.Enums.InstructionStatus.Pending))
                {
                    onRedCard.Invoke(response);
                    return;
                }

                onSuccess.Invoke();
            }
            catch (Exception e)
            {
                onError(e.ToErrorDTO());
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// A margin change without a value keeps the last shown requirement. An equity change
        /// refreshes the currency code.
        /// </summary>
        private void position_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(OpenPositionBase.Margin))
            {
                if (_position.Margin.HasValue)
                {
                    MarginRequirement = _position.Margin.Value;
                }
            }
            else if (e.PropertyName == nameof(OpenPositionBase.OpenTradeEquity))
            {
                Currency = _position?.OpenTradeEquity.Currency.IsoCode;
            }
        }

        /// <summary>
        /// Delegates to Calculator, which takes the market, the knockout level and the price in
        /// that order.
        /// </summary>
        private decimal GetKnockoutPrice(decimal price, decimal koLevel, IMarket market)
        {
            return Calculator.ComputeKnockoutPrice(market, koLevel, price);
        }

        #endregion Private Methods
    }
}
