/*
 * Backs a market-order ticket: it keeps the chosen direction, quantity, quote-derived trigger
 * price and price tolerance, and turns them into a trade request when the user submits. Standard
 * markets are sent through the portfolio service's Trade call, and DMA markets through DmaTrade.
 * The form property-change stream drives a margin calculator, which is handed CreateRequest so it
 * can price the current form itself. The price-tolerance picker (SelectedPriceTolerance), the
 * typed value (SelectedPriceToleranceValue) and the inherited PriceTolerance are kept in step
 * through the change handlers below. Event subscriptions made in the constructor are released in
 * OnClose.
 */
using IxneDor.Core;
using IxneDor.Monads;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// A trade ticket that also reacts to order-form setting changes; most of its state and change
    /// hooks come from TradeViewModel.
    /// </summary>
    public class MarketOrderViewModel : TradeViewModel, IOrderFormSettingsDepended
    {
        #region Consts

        /// <summary>
        /// Localization keys for the tolerance picker labels, the points caption and the ticket
        /// title.
        /// </summary>
        private const string PriceToleranceFillOrKillKey = "PriceTolerance_FillOrKill";
        private const string PriceToleranceOtherKey = "PriceTolerance_Other";
        private const string PriceToleranceMarketOrderKey = "PriceTolerance_MarketOrder";
        private const string PriceToleranceWhereAPointKey = "PriceTolerance_WhereAPoint";
        private const string PriceToleranceWhereAPiptKey = "PriceTolerance_WhereAPip";
        private const string MarketTitleKey = "NewMultipleMarketOrder";

        #endregion

        #region Fields

        /// <summary>
        /// Property names that only mark the margin calculator as refreshable, so the user can
        /// refresh it by hand.
        /// </summary>
        private static readonly string[] CanRefreshMarginCalculatorFilter = { "SelectedDirection", "Quote", "IsBuy", "KnockoutPriceValue" };
        /// <summary>
        /// Property names that trigger an automatic margin recalculation, but only while the
        /// calculator panel is expanded.
        /// </summary>
        private static readonly string[] CanRequestMarginCalculatorFilter = {
                                                                                "Amount",
                                                                                "SelectedDirection",
                                                                                "IsBuy",
                                                                                "IsHedgeSelected",
                                                                                "KnockoutOpenPrice",
                                                                                "KnockoutLevel",
                                                                            };

        /// <summary>
        /// Passed into OriginInfo on every standard trade request.
        /// </summary>
        private readonly Origin _origin;
        private readonly IPortfolioService _portfolioService;
        /// <summary>
        /// Counts expected trade results and fires the success callback once they arrive.
        /// </summary>
        private readonly IDealerActionTracker _actionTracker;
        #endregion

        public ISession Session { get; }

        public bool IsExpandedMarginCalculator
        {
            // The expanded state is read from and written to the global settings, not to this
            // instance, so the stored choice is what later tickets read.
            get { return PropertyRegistry.Properties.GlobalSettings.IsExpandedMarginCalculator; }
            set
            {
                PropertyRegistry.Properties.GlobalSettings.IsExpandedMarginCalculator = value;
                this.OnIsCollapsedChanged();
                // Expanding the panel recalculates at once so it does not show stale figures;
                // collapsing does nothing.
                if (value && this.MarginCalculator.RefreshMarginCalculatorCommand.CanExecute(false))
                    this.MarginCalculator.RefreshMarginCalculatorCommand.Execute(false);
                this.OnPropertyChanged("IsExpandedMarginCalculator");
            }
        }

        public MarginCalculator MarginCalculator { get; }

        public override string Name => GetString(MarketTitleKey, false);

        #region PriceTolerance

        /// <summary>
        /// Picker selection: 0 to 10 are presets, MarketOrderPriceToleranceValue is the
        /// market-order entry, and -1 means "other", where the user types the value.
        /// </summary>
        private int _selectedPriceTolerance;

        public int SelectedPriceTolerance
        {
            get { return _selectedPriceTolerance; }
            set
            {
                var oldValue = _selectedPriceTolerance;
                if (this.Set(ref _selectedPriceTolerance, value))
                    OnSelectedPriceToleranceChanged(oldValue, value);
            }
        }

        /// <summary>
        /// For "other" (-1), the typed value is cleared to 0 only when coming from a preset 1..10.
        /// For example, 5 then -1 gives 0, while 1000 then -1 keeps 1000. For any non-negative
        /// choice, both the typed value and PriceTolerance take the choice.
        /// </summary>
        private void OnSelectedPriceToleranceChanged(int oldValue, int newValue)
        {
            if (newValue < 0)
            {
                this.IsOtherPriceToleranceSelected = true;

                if (oldValue > 0 && oldValue < 11)
                    this.SelectedPriceToleranceValue = 0;
            }
            else
            {
                this.IsOtherPriceToleranceSelected = false;
                // The typed value is set before PriceTolerance, so OnPriceToleranceChanged sees
                // equal values and does not re-initialize the picker.
                this.SelectedPriceToleranceValue = newValue;
                this.PriceTolerance = newValue;
            }
        }

        private int _selectedPriceToleranceValue;

        public int SelectedPriceToleranceValue
        {
            get { return _selectedPriceToleranceValue; }
            set { this.Set(ref _selectedPriceToleranceValue, value); }
        }

        private bool _isOtherPriceToleranceSelected;
        /// <summary>
        /// Value of the market-order picker entry; InitializePriceTolerance excludes it from the
        /// custom "other" range.
        /// </summary>
        private readonly int MarketOrderPriceToleranceValue = 1000;

        public bool IsOtherPriceToleranceSelected
        {
            get { return _isOtherPriceToleranceSelected; }
            set { this.Set(ref _isOtherPriceToleranceSelected, value); }
        }

        public ItemModel<int>[] PriceToleranceValues { get; set; }

        public string PriceTolerancePointsValue
        {
            get
            {
                // FX markets use the pip wording and all others the point wording; if the market
                // has no tolerance units, a fixed placeholder fills the text.
                var point = Market.IsFxMarket ? PriceToleranceWhereAPiptKey : PriceToleranceWhereAPointKey;
                return GetString(point, Market.PriceToleranceUnits?.ToString() ?? "XXXXXX");
            }
        }

        /// <summary>
        /// A server setting that decides whether tolerance is shown, initialized and sent at all.
        /// </summary>
        public bool IsPriceToleranceVisible => Session.ServerSettings.ShowPriceToleranceOnDealTicket;

        #endregion

        public MarketOrderViewModel(
            ApiMarketInformationDTO market,
            IPropertyRegistry propertyRegistry,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            PriceDTO quote,
            bool isBuy,
            Origin origin,
            OrderFormSettings settings,
            IDealerActionTracker actionTracker,
            ITradingApiService tradingApiService,
            AttachedOrders.IAttachedOrdersFactory attachedOrdersFactory,
            IPortfolioService portfolioService,
            MarginCalculator marginCalculator,
            ISession session)
            : base(market, tradingApiService, dataFormatter, eventAggregator, localizationRegistry, propertyRegistry, settings, attachedOrdersFactory, quote, isBuy)
        {
            Session = session;
            AutoRolloverEnabled = propertyRegistry.Properties.GlobalSettings.MarketSettings.AutoRollover;
            _portfolioService = portfolioService;
            _actionTracker = actionTracker;
            _origin = origin;

            // Both handlers run on the UI thread because they touch bindable state; they are
            // unsubscribed in OnClose.
            this.EventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Subscribe(OnAccountMarginChanged, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<StreamerRestartedEvent>()
                ?.Subscribe(OnStreamerRestartedEvent, ThreadOption.UIThread);


            // The calculator is given CreateRequest as its request source, so its figures follow
            // the same fields that would be submitted.
            this.MarginCalculator = AddModel(marginCalculator);
            this.MarginCalculator.Initialize(this.CreateRequest, this);
            this.MarginCalculator.AddFundsVisibleChanged = RaiseValidityChanged;

            // The trigger price must exist before the first margin request is built.
            SetTriggerPrice();
            // The value list must exist before InitializePriceTolerance, whose last fallback reads
            // its first entry; both are skipped when tolerance is hidden.
            if (IsPriceToleranceVisible)
            {
                PriceToleranceValues = InitPriceToleranceArray();
            }

            this.InitializePriceTolerance();
            this.AttachedOrders.PropertyChanged += AttachedOrders_PropertyChanged;
        }

        private void OnStreamerRestartedEvent(StreamerRestartedEventArgs args)
        {
            // Only a successful restart refreshes the margin figures, since the stream is assumed
            // usable again.
            if (args.Succeed)
                this.MarginCalculatorPromoteToRefresh();
        }

        public override void OnClose()
        {
            this.EventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Unsubscribe(OnAccountMarginChanged);
            this.EventAggregator.GetEvent<StreamerRestartedEvent>().Unsubscribe(OnStreamerRestartedEvent);
            base.OnClose();
        }

        /// <summary>
        /// Runs the first margin calculation if the panel was left expanded in the global settings.
        /// </summary>
        public override void AfterModelInitialized()
        {
            if (this.IsExpandedMarginCalculator && this.MarginCalculator.RefreshMarginCalculatorCommand.CanExecute(false))
                this.MarginCalculator.RefreshMarginCalculatorCommand.Execute(false);
        }

        public override async Task SubmitRequest(Guid requestId, Action onSuccess, Action<ErrorDTO> onError, Action<ApiTradeOrderResponseDTO> onRedCard)
        {
            // One result is expected per submission; the tracker calls onSuccess when it arrives.
            _actionTracker.OnSuccess = onSuccess;
            _actionTracker.SetExpectedResultCount(1);
            // Copies the typed tolerance into PriceTolerance, because in "other" mode only the
            // typed value holds the number the user entered.
            this.PriceTolerance = this.SelectedPriceToleranceValue;

            try
            {
                KnockoutPriceNewOrderDTOViewModel request;
                // With associated orders enabled, existing stop/limit orders the user has switched
                // off are cancelled first, and the request carries NFA-style attached orders.
                if (Settings.IsAssociatedOrdersEnabled)
                {
                    await HandleAssociatedOrder();
                    request = this.CreateNfaRequest();
                    var attached = request.Request.IfDone;

                    // If the first attached entry has neither a stop nor a limit, or there is
                    // none, IfDone is removed so an empty attachment is not sent.
                    var anyAssociate = attached?.FirstOrDefault();
                    if (anyAssociate?.Stop == null && anyAssociate?.Limit == null)
                        request.Request.IfDone = null;
                }
                else
                {
                    request = this.CreateRequest();
                }

                request.Request.Id = requestId;
                request.Request.IsDmaMarket = Market.IsDMA;

                // Exceptions from request building or the trade call fall into the catch below;
                // onError is not used, and errors go out through the event aggregator.
                var result = await _portfolioService.Trade(request.Request);

                this.SendAnalytics(result, this);

                _actionTracker.AddTradeResponse(request.Request, result);

                // A yellow card (confirmation needed) is not a failure, so no red card is shown for it.
                if (result.Status != InstructionStatus.Accepted && result.Status != InstructionStatus.YellowCard)
                {
                    onRedCard.Invoke(result);

                    // For these status reasons the margin calculator panel is expanded, and its
                    // setter triggers an immediate recalculation.
                    var allowedStatuses = new[] { 63, 84, 85, 86, 87, 89 };
                    if (result.Orders.Any(f => allowedStatuses.Any(o => o == f.StatusReason)))
                    {
                        IsExpandedMarginCalculator = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Tells the tracker a result arrived with an error, so it does not keep waiting
                // for the expected count.
                _actionTracker.ProcessResult(true);
                this.EventAggregator.SendTradeErrorNotification(WebFaultExceptionHelper.ToErrorDTO(ex));
            }
        }

        public override async Task SubmitDmaRequest(Action onSuccess, Action<ErrorDTO> onError, Action<DmaOrderResponseDTO> onRedCard)
        {
            _actionTracker.OnSuccess = onSuccess;
            _actionTracker.SetExpectedResultCount(1);
            this.PriceTolerance = this.SelectedPriceToleranceValue;

            try
            {
                // For a non-DMA market nothing is sent by this method.
                if (Market.IsDMA)
                {
                    var request = this.CreateDmaRequest();

                    var result = await _portfolioService.DmaTrade(request);

                    _actionTracker.AddDmaTradeResponse(result);

                    // A red card is shown when the call failed or the status reason is anything
                    // but 1.
                    if (result.Success == false || result.StatusReasonId != 1)
                        onRedCard.Invoke(result);
                }
            }
            catch (Exception ex)
            {
                _actionTracker.ProcessResult(true);
                this.EventAggregator.SendTradeErrorNotification(WebFaultExceptionHelper.ToErrorDTO(ex));
            }
        }

        #region TradeViewModel

        public override TradingEventAction TradingAction
        {
            get
            {
                // Any attached stop/limit model holding data turns the action into an open with
                // stops/limits.
                if (this.AttachedOrders != null && this.AttachedOrders.Models.Any(e => e.HasData))
                    return TradingEventAction.OpenPositionWithStopsLimits;
                return TradingEventAction.OpenPosition;
            }
        }

        protected override void OnPriceChanged()
        {
            base.OnPriceChanged();
            // The trigger price follows every quote tick.
            SetTriggerPrice();
        }

        protected override void OnIsBuyChanged()
        {
            // Changing side switches the trigger price between offer and bid, and the margin
            // figures change, so both are refreshed.
            base.OnIsBuyChanged();
            SetTriggerPrice();
            MarginCalculatorPromoteToRefresh();
        }

        protected override void OnPriceToleranceChanged()
        {
            base.OnPriceToleranceChanged();
            // Picks up PriceTolerance set from outside, such as form settings. When the picker
            // itself wrote the value, the two already match and the picker is left alone.
            if (this.PriceTolerance.HasValue && this.PriceTolerance.Value != this.SelectedPriceToleranceValue)
            {
                this.InitializePriceTolerance();
            }
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // The preset labels are localized, so the list is rebuilt and all three bound
            // properties are re-announced.
            if (IsPriceToleranceVisible)
            {
                PriceToleranceValues = InitPriceToleranceArray();
            }

            this.OnPropertyChanged(nameof(PriceToleranceValues), nameof(SelectedPriceTolerance), nameof(PriceTolerancePointsValue));
        }

        void AttachedOrders_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change in the total limit amount only enables a manual refresh, while a new
            // stop/limit view model schedules an automatic one.
            if (e.PropertyName == "TotalLimitAmount")
                EnableRefreshCommand();

            if (e.PropertyName == "StopLimitViewModel")
                MarginCalculatorPromoteToRefresh();
        }

        #endregion

        #region MarginCalculatorModel

        public override void OnMarketChanged()
        {
            // A new market may change the FX/point wording and default tolerance, so both are
            // re-evaluated after the base switch.
            base.OnMarketChanged();

            OnPropertyChanged(nameof(PriceTolerancePointsValue));
            InitializePriceTolerance();
        }

        protected override void OnMainAmountChanged(object sender, EventArgs e)
        {
            base.OnMainAmountChanged(sender, e);
            // A new amount changes margin, so the manual refresh is enabled and a delayed
            // automatic refresh is scheduled.
            this.EnableRefreshCommand();
            this.MarginCalculatorPromoteToRefresh();
        }

        /// <summary>
        /// Every property change is filtered by name against the two lists. Names in the first list
        /// enable manual refresh; names in the second recalculate only while expanded.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (CanRefreshMarginCalculatorFilter.Contains(args.PropertyName))
                this.EnableRefreshCommand();

            if (this.IsExpandedMarginCalculator && CanRequestMarginCalculatorFilter.Contains(args.PropertyName))
            {
                // Handle changing the KnockoutOpenPrice
                if (args.PropertyName == nameof(KnockoutOpenPrice))
                    this.MarginCalculator.RefreshMarginCalculatorCommand.Execute(true);
                // Just rise RefreshMarginCalculatorCommandDelayed 
                else
                    this.MarginCalculatorPromoteToRefresh();
            }
        }

        /// <summary>
        /// Account margin changes only offer a refresh, because figures shown on the ticket may now
        /// be out of date.
        /// </summary>
        private void OnAccountMarginChanged(ClientAccountMarginDTO obj)
        {
            EnableRefreshCommand();
        }
        #endregion
        #region AttachedOrders

        /// <summary>
        /// Compares the form's first attached model with the stop/limit orders already tied to this
        /// market. Any existing order whose model is disabled is cancelled, the limit first and
        /// then the stop, each awaited before the trade is sent.
        /// </summary>
        protected async Task HandleAssociatedOrder()
        {
            var attached = this.AttachedOrders.Models.FirstOrDefault();
            if (attached != null)
            {
                var associated = _portfolioService.FindAssociatedOrders(MarketId);
                if (associated != null)
                {
                    if (attached.LimitModel.IsEnabled == false && associated.Limit != null)
                        await this.TradingApiService.CancelOrder(associated.Limit.OrderId, this.MarketId, Market.IsDMA);

                    if (attached.StopModel.IsEnabled == false && associated.Stop != null)
                        await this.TradingApiService.CancelOrder(associated.Stop.OrderId, this.MarketId, Market.IsDMA);
                }
            }
        }

        #endregion

        #region Private

        private void EnableRefreshCommand()
        {
            // Marks the calculator as refreshable; the refresh itself is left to the user or to
            // the automatic paths.
            this.MarginCalculator.Do(e => e.CanRefreshMarginCalculator = true);
        }

        /// <summary>
        /// Returns null without a quote, because audit id, bid and offer all come from it. An empty
        /// quantity becomes 0, and rollover is requested only when the market allows it and the
        /// global setting is on.
        /// </summary>
        private KnockoutPriceNewOrderDTOViewModel CreateRequest()
        {
            if (this.Quote == null)
                return null;

            var request = new KnockoutPriceNewOrderDTOViewModel
            {
                Request = new NewTradeOrderRequestDTO
                {
                    MarketId = this.Market.MarketId,
                    Quantity = this.QuantityModel.Value ?? default(decimal),
                    AuditId = this.Quote.AuditId,
                    AutoRollover = Market.AllowRollover && AutoRolloverEnabled,
                    BidPrice = this.Quote.Bid,
                    Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                    OfferPrice = this.Quote.Offer,
                    OriginInfo = new OriginInfo(_origin, IsHedgeSelected),
                    IfDone = this.AttachedOrders.CreateGatewayIfDone(),
                    AllocationProfileId = Profile?.Id
                },
                KnockoutPrice = null,
                Market = null
            };

            // Hedging asks the server to keep long and short positions side by side.
            if (IsHedgeSelected)
            {
                request.Request.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            // Tolerance is sent only when shown, and the typed value is used so "other" entries
            // are sent as entered.
            if (IsPriceToleranceVisible)
            {
                request.Request.PriceTolerance = this.SelectedPriceToleranceValue;
            }

            return request;
        }

        /// <summary>
        /// Same as CreateRequest except that attached orders come from CreateNfaGatewayIfDone;
        /// changes to one builder usually belong in both.
        /// </summary>
        private KnockoutPriceNewOrderDTOViewModel CreateNfaRequest()
        {
            if (this.Quote == null)
                return null;

            var request = new KnockoutPriceNewOrderDTOViewModel
            {
                Request = new NewTradeOrderRequestDTO
                {
                    MarketId = this.Market.MarketId,
                    Quantity = this.QuantityModel.Value ?? default(decimal),
                    AuditId = this.Quote.AuditId,
                    AutoRollover = Market.AllowRollover && AutoRolloverEnabled,
                    BidPrice = this.Quote.Bid,
                    Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                    OfferPrice = this.Quote.Offer,
                    OriginInfo = new OriginInfo(_origin, IsHedgeSelected),
                    IfDone = this.AttachedOrders.CreateNfaGatewayIfDone(),
                    AllocationProfileId = Profile?.Id
                },
                KnockoutPrice = null,
                Market = null
            };

            if (IsHedgeSelected)
            {
                request.Request.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            if (IsPriceToleranceVisible)
            {
                request.Request.PriceTolerance = this.SelectedPriceToleranceValue;
            }

            return request;
        }

        /// <summary>
        /// Builds the DMA order with the trigger price as the price, so a buy goes at the offer and
        /// a sell at the bid. Both the transaction time and the client order id are taken from the
        /// current UTC time to the millisecond.
        /// </summary>
        private NewDmaOrderRequestDTO CreateDmaRequest()
        {
            var request = new NewDmaOrderRequestDTO
            {
                OrderStrategy = 0,
                Order = new NewDmaOrderRequestDTO.NewDmaOrderDTO
                {
                    BuySell = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                    MarketId = Market.MarketId,
                    OrderQty = QuantityModel.Value ?? default(decimal),
                    TransactionDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                    OrderType = "1",
                    ExpireTimeMs = 3000L,
                    TimeInForce = "9",
                    StopPrice = null,
                    Price = TriggerPrice,
                    ClientOrderId = string.Format("AP.{0:yyMMddHHmmssfff}", DateTime.UtcNow),
                    ExpireDateTime = null
                }
            };

            if (IsHedgeSelected)
            {
                request.Order.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            return request;
        }

        /// <summary>
        /// Buy uses the offer and sell the bid; without a quote the previous trigger price stays.
        /// </summary>
        protected virtual void SetTriggerPrice()
        {
            if (this.Quote != null)
            {
                this.TriggerPrice = this.IsBuy ? this.Quote.Offer : this.Quote.Bid;
            }
        }

        /// <summary>
        /// Chooses the picker state from the first available source. A PriceTolerance of 11 or
        /// more, other than the market-order value, selects "other" with that number, so 25 gives
        /// -1 and 25. Any other set value is selected directly. Otherwise the market default is
        /// used, truncated to int, and last comes the fill-or-kill entry 0.
        /// </summary>
        protected void InitializePriceTolerance()
        {
            if (!IsPriceToleranceVisible)
                return;

            if (this.PriceTolerance >= 11 && this.PriceTolerance != MarketOrderPriceToleranceValue)
            {
                // Setting -1 first may clear the typed value to 0, so the typed value is written
                // after it.
                this.SelectedPriceTolerance = -1;
                this.SelectedPriceToleranceValue = this.PriceTolerance.Value;
            }
            else if (this.PriceTolerance.HasValue)
            {
                // The chained assignment sets the picker first, and its handler also writes the
                // typed value and PriceTolerance.
                this.SelectedPriceToleranceValue = this.SelectedPriceTolerance = this.PriceTolerance.Value;
            }
            else if (Market.PriceTolerance.HasValue)
            {
                this.SelectedPriceToleranceValue = this.SelectedPriceTolerance = (int)Market.PriceTolerance.Value;
                // Raised explicitly so the view refreshes even when Set found the value unchanged.
                OnPropertyChanged(nameof(SelectedPriceTolerance));
            }
            else
            {
                this.SelectedPriceToleranceValue = this.SelectedPriceTolerance = this.PriceToleranceValues[0].Value;
            }
        }

        /// <summary>
        /// Builds 13 entries in display order: fill-or-kill (0), the presets 1 to 10, market order
        /// (MarketOrderPriceToleranceValue) and "other" (-1). The labels are localized, so the list
        /// is rebuilt when the language changes.
        /// </summary>
        private ItemModel<int>[] InitPriceToleranceArray()
        {
            IList<ItemModel<int>> result = new List<ItemModel<int>>
            {
                new ItemModel<int>(GetString(PriceToleranceFillOrKillKey, false), 0),
            };

            for (byte i = 1; i < 11; i++)
            {
                result.Add(new ItemModel<int>(i.ToString(), i));
            }
            result.Add(new ItemModel<int>(GetString(PriceToleranceMarketOrderKey, false), MarketOrderPriceToleranceValue));
            result.Add(new ItemModel<int>(GetString(PriceToleranceOtherKey, false), -1));
            return result.ToArray();
        }

        /// <summary>
        /// Schedules a delayed recalculation, but only while the panel is expanded and the form is
        /// valid, so incomplete input never reaches the calculator.
        /// </summary>
        private void MarginCalculatorPromoteToRefresh(bool knockoutPriceWasChanged = false)
        {
            if (IsExpandedMarginCalculator && IsValid)
                this.MarginCalculator?.RefreshMarginCalculatorCommandDelayed?.Execute(knockoutPriceWasChanged);
        }

        #endregion
    }
}
