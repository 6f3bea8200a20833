/*
 * Builds the order and position commands the terminal UI binds to: market, entry (conditional) and
 * OCO orders, closing one or many positions, and amending positions. A market order takes one of
 * two paths. In one-click mode with OCO trading enabled, on a non-knockout market, it is
 * throttled, validated and sent straight to the trading API. In every other case it publishes
 * analytics and asks the trading service to open a ticket. Close commands fill a fresh close view
 * model and then either submit it at once in that same one-click mode or show it in a close
 * dialog, reusing an open dialog for the same market. The last one-click non-DMA request is kept
 * in a field until a matching trade message arrives, which unblocks the UI, and every can-execute
 * check consults CanDeal.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Tasks;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

#endregion

namespace SolnoTix.TerminalModule.Business.Commands
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class OrderCommands : IOrderCommands
    {
        /// <summary>
        /// Minimum gap between two one-click market orders; it is enforced by
        /// CanProceedOneClickOrder against a static timestamp, so the gap applies across all
        /// instances of this class.
        /// </summary>
        private const int TradeDelayMilliseconds = 2000;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITradingApiService _tradingApiService;
        private readonly IDealerActionTracker _actionTracker;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInteractionService _interactionService;
        private readonly ITradingService _tradingService;
        private readonly IPriceProvider _priceProvider;
        private readonly ITerminalDockingService _dockingService;
        private readonly IPortfolioService _portfolioService;
        /// <summary>
        /// These factories are called once per close request, so each close gets its own view model
        /// instance.
        /// </summary>
        private readonly Func<ClosePositionViewModel> _getClosePosition;
        private readonly Func<ClosePositionsViewModel> _getClosePositions;
        private readonly ISession _session;

        /// <summary>
        /// Holds the last one-click non-DMA trade request, which CreateMarketOrder sets and
        /// OnTradingActivityChanged clears when a matching trade message arrives; DMA orders never
        /// set it, and a new one-click order replaces whatever is stored.
        /// </summary>
        private NewTradeOrderRequestDTO _submitOrder;
        /// <summary>
        /// Resolved through the injected factory on first use rather than at construction.
        /// </summary>
        private readonly Lazy<IInstrumentService> _instrumentService;
        public IAsyncCommand<MarketOrderParameters> BuyMarketCommand { get; }
        public IAsyncCommand<MarketOrderParameters> SellMarketCommand { get; }
        public IDelegateCommand<MarketOrderParameters> BuyConditionalCommand { get; }
        public IDelegateCommand<MarketOrderParameters> SellConditionalCommand { get; }
        public IDelegateCommand<MarketOrderParameters> SellOcoCommand { get; }
        public IDelegateCommand<MarketOrderParameters> BuyOcoCommand { get; }
        public IDelegateCommand<int> CloseMarketBuyPositionsCommand { get; }
        public IDelegateCommand<KoLevelMarketOrdersParameters> CloseMarketKoPositionsCommand { get; }
        public IDelegateCommand<int> CloseMarketSellPositionsCommand { get; }
        public IDelegateCommand<ClosePositionArgs> ClosePositionCommand { get; }
        public IDelegateCommand<int> AmendPositionCommand { get; }
        public IDelegateCommand<int> AmendAmalgamatedPositionCommand { get; }
        /// <summary>
        /// Static, so it is shared by every instance; it starts at DateTime.MinValue, so the first
        /// one-click order always passes the throttle.
        /// </summary>
        private static DateTime LastTime1ClickCommandExecuted { get; set; }

        /// <summary>
        /// True unless the active client account reports the active trading account as cash
        /// equities; a null session, a null client account or a null result all yield true, so for
        /// example a cash-equities trading account gives false and no session gives true.
        /// </summary>
        public bool CanDeal => _session?.ActiveClientAccount?.IsCashEquitiesAccount(_session.ActiveTradingAccount) is { } isCashEquities ? !isCashEquities : true;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public OrderCommands(
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            ITradingService tradingService,
            IPropertyRegistry propertyRegistry,
            IPriceProvider priceProvider,
            ITradingAdvisorService tradingAdvisorService,
            ITerminalDockingService dockingService,
            Func<IInstrumentService> getInstrumentService,
            IPortfolioService portfolioService,
            Func<ClosePositionViewModel> getClosePosition,
            Func<ClosePositionsViewModel> getClosePositions,
            ISession session,
            IDealerActionTracker actionTracker,
            ILocalizationRegistry localizationRegistry)
        {
            _tradingApiService = tradingApiService;
            _eventAggregator = eventAggregator;
            _interactionService = interactionService;
            _actionTracker = actionTracker;
            _localizationRegistry = localizationRegistry;
            _tradingService = tradingService;
            _propertyRegistry = propertyRegistry;
            _priceProvider = priceProvider;
            _tradingAdvisorService = tradingAdvisorService;
            _dockingService = dockingService;
            _portfolioService = portfolioService;
            _getClosePosition = getClosePosition;
            _getClosePositions = getClosePositions;
            _session = session;
            // The instrument service factory is wrapped here so that it runs only when an amount
            // is first saved or read.
            _instrumentService = new Lazy<IInstrumentService>(getInstrumentService);

            // The KPI metric for market orders is picked per execution by GetMetricFunc, because
            // the same command either trades directly or only opens a ticket depending on the
            // current settings.
            BuyMarketCommand = new AsyncCommand<MarketOrderParameters>(CreateBuyMarketOrder, CanCreateMarketOrder).WithKpi(GetMetricFunc);
            SellMarketCommand = new AsyncCommand<MarketOrderParameters>(CreateSellMarketOrder, CanCreateSellMarketOrder).WithKpi(GetMetricFunc);

            // The OCO and conditional commands always open a ticket through the trading service,
            // so they are wrapped with the deal-ticket analytics as well as a KPI.
            BuyOcoCommand = new DelegateCommandEx<MarketOrderParameters>(CreateBuyOcoOrder, CanCreateOcoOrder).WithAnalytics(typeof(DealTicketOpenAnalytics)).WithKpi();
            SellOcoCommand = new DelegateCommandEx<MarketOrderParameters>(CreateSellOcoOrder, CanCreateOcoOrder).WithAnalytics(typeof(DealTicketOpenAnalytics)).WithKpi();
            BuyConditionalCommand = new DelegateCommandEx<MarketOrderParameters>(CreateBuyEntryOrder, CanCreateConditional).WithAnalytics(typeof(DealTicketOpenAnalytics)).WithKpi();
            SellConditionalCommand = new DelegateCommandEx<MarketOrderParameters>(CreateSellEntryOrder, CanCreateConditional).WithAnalytics(typeof(DealTicketOpenAnalytics)).WithKpi();

            // The close commands record the OrderEntry metric and also pass
            // CanInvokeAspectCommand, which is true whenever one-click mode or OCO trading is
            // switched off.
            CloseMarketBuyPositionsCommand = new DelegateCommandEx<int>(OnCloseMarketBuyPositionsCommand, CanCloseMarketBuyPositionsCommand)
                .WithKpi(KpiMetric.OrderEntry, CanInvokeAspectCommand);
            CloseMarketKoPositionsCommand = new DelegateCommandEx<KoLevelMarketOrdersParameters>(OnCloseMarketKoPositionsCommand, CanCloseMarketKoPositionsCommand)
                .WithKpi(KpiMetric.OrderEntry, CanInvokeAspectCommand);
            CloseMarketSellPositionsCommand = new DelegateCommandEx<int>(OnCloseMarketSellPositionsCommand, CanCloseMarketSellPositionsCommand)
                .WithKpi(KpiMetric.OrderEntry, CanInvokeAspectCommand);
            ClosePositionCommand = new DelegateCommandEx<ClosePositionArgs>(OnClosePositionCommand, CanClosePositionCommand)
                .WithKpi(KpiMetric.OrderEntry, CanInvokeAspectCommand);

            // The amend commands have no KPI or analytics wrapper.
            AmendPositionCommand = new DelegateCommandEx<int>(OnAmendPositionCommand, CanAmendPositionCommand);
            AmendAmalgamatedPositionCommand = new DelegateCommandEx<int>(OnAmendAmalgamatedPositionCommand, CanAmendAmalgamatedPositionCommand);

            // Trade messages release the UI after a one-click trade, and an account change,
            // delivered on the UI thread, refreshes the close command because CanDeal depends on
            // the active account.
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Subscribe(OnTradingActivityChanged);
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnAccountChangingEvent, ThreadOption.UIThread);
        }

        private bool CanAmendPositionCommand(int arg) => CanDeal ? true : false;

        /// <summary>
        /// Entry orders are refused on knockout markets; arg.Instrument is dereferenced without a
        /// null check here.
        /// </summary>
        private bool CanCreateConditional(MarketOrderParameters arg) => !CanDeal ? false : !arg.Instrument.Market.IsKnockout;

        /// <summary>
        /// OCO orders are refused on both DMA and knockout markets.
        /// </summary>
        private bool CanCreateOcoOrder(MarketOrderParameters arg) => !CanDeal ? false : !arg.Instrument.Market.IsDMA && !arg.Instrument.Market.IsKnockout;

        /// <summary>
        /// Trading is returned only when one-click mode and OCO trading are both on, which is the
        /// only mode where a market order is sent directly; otherwise the metric is OrderEntry.
        /// </summary>
        private KpiMetric GetMetricFunc() =>
            (!_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || !_propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled) ?
                KpiMetric.OrderEntry :
                KpiMetric.Trading;

        /// <summary>
        /// This is the exact negation of the one-click condition, without the knockout test that
        /// CreateMarketOrder adds.
        /// </summary>
        private bool CanInvokeAspectCommand() => !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || !_propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled;

        /// <summary>
        /// A null parameter or a null instrument disables the command before CanDeal is consulted.
        /// </summary>
        private bool CanCreateMarketOrder(MarketOrderParameters marketOrderParameters) => (marketOrderParameters?.Instrument != null) ? CanDeal : false;

        /// <summary>
        /// Selling is refused on knockout markets, and a null parameter or instrument also gives
        /// false through the ?? true fallback, before the buy-side checks run.
        /// </summary>
        private bool CanCreateSellMarketOrder(MarketOrderParameters marketOrderParameters) => (marketOrderParameters?.Instrument?.Market.IsKnockout ?? true) ? false : CanCreateMarketOrder(marketOrderParameters);

        private void CreateBuyEntryOrder(MarketOrderParameters parameters) => CreateEntryOrder(parameters.Instrument, true);

        private void CreateSellEntryOrder(MarketOrderParameters parameters) => CreateEntryOrder(parameters.Instrument, false);

        /// <summary>
        /// The amount comes from GetAmount and may be null for cash equities that have no saved
        /// trade size.
        /// </summary>
        private void CreateEntryOrder(IInstrumentViewModel instrument, bool isBuy) =>
            _tradingService.CreateEntryOrder(instrument.MarketId, isBuy, GetAmount(instrument), null);

        private void CreateBuyOcoOrder(MarketOrderParameters parameter) => CreateOcoOrder(parameter.Instrument, true);

        private void CreateSellOcoOrder(MarketOrderParameters parameter) => CreateOcoOrder(parameter.Instrument, false);

        private void CreateOcoOrder(IInstrumentViewModel instrument, bool isBuy) =>
            _tradingService.CreateOcoOrder(instrument.MarketId, isBuy, GetAmount(instrument), null);

        private Task CreateBuyMarketOrder(MarketOrderParameters parameters) =>
            CreateMarketOrder(parameters, true);

        private Task CreateSellMarketOrder(MarketOrderParameters parameters) =>
            CreateMarketOrder(parameters, false);

        /// <summary>
        /// The direct path requires a non-knockout market and both one-click settings; every other
        /// case falls through to opening a ticket with the caller's origin.
        /// </summary>
        private Task CreateMarketOrder(MarketOrderParameters parameters, bool isBuy)
        {
            var instrument = parameters.Instrument;
            if (!instrument.Market.IsKnockout && _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                // An order inside the throttle window is dropped without any message and reports
                // as completed.
                if (!CanProceedOneClickOrder())
                {
                    return TaskHelper.CompletedTask;
                }

                var amount = GetAmountForTrade(parameters);

                // Each side falls back to MaxSize when its own limit is missing, so a buy with
                // MaxLongSize null and MaxSize 100 is checked against 100.
                var maxSize = instrument.Market.MaxLongSize ?? instrument.Market.MaxSize;
                var maxShortSize = instrument.Market.MaxShortSize ?? instrument.Market.MaxSize;

                decimal? validateMaxSize = isBuy ? maxSize : maxShortSize;

                // With lifted decimal comparisons a null bound makes that comparison false, so
                // only the bound that is present is enforced. An amount of 0, which is what a null
                // instrument amount becomes, fails whenever MinSize is above 0.
                if (amount < instrument.Market.MinSize || amount > validateMaxSize)
                {
                    // trade amount out of margin
                    _interactionService.ShowMessageBox(_localizationRegistry.GetString("OrderEntry_Amount_OutOfRange"),
                        MessageBoxImage.Hand, MessageBoxButton.OK, _localizationRegistry.GetString("OrderEntry_Amount_OutOfRange"), true);
                    return TaskHelper.CompletedTask;
                }

                // The size is saved before sending, so it is remembered even if the trade later
                // fails; note that the throttle timestamp was already advanced even when
                // validation rejects the amount.
                _instrumentService.Value.SaveTradeSize(instrument.MarketId, amount);

                if (instrument.Market.IsDMA)
                {
                    // DMA markets use a separate request type and endpoint.
                    return CreateDmaMarketOrder(instrument, isBuy, amount);
                }
                return CreateMarketOrder(instrument, isBuy, amount);
            }

            // This is the ticket path: it publishes the analytics event, then the trading service
            // opens the order entry with the instrument's amount.
            _eventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(new DealTicketOpenAnalytics(parameters));

            _tradingService.CreateMarketOrder(instrument.MarketId, isBuy, GetAmount(instrument), parameters.Origin);

            return TaskHelper.CompletedTask;
        }

        private static bool CanProceedOneClickOrder()
        {
            // Uses local time. For example, an order at t passes, one at t plus 1.5 s is rejected
            // without moving the timestamp, and one at t plus 2 s passes again.
            var currentDate = DateTime.Now;
            if (currentDate - LastTime1ClickCommandExecuted >= TimeSpan.FromMilliseconds(TradeDelayMilliseconds))
            {
                LastTime1ClickCommandExecuted = currentDate;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the amount for the specified instrument.
        /// </summary>
        /// <param name="parameters">Parameters containing the instrument to get the amount for.</param>
        /// <returns>Quantity for the instrument.</returns>
        private decimal GetAmountForTrade(MarketOrderParameters parameters)
        {
            // A missing instrument amount becomes 0, which the size check in CreateMarketOrder
            // then rejects against any positive minimum.
            var amount = parameters.Instrument.Amount ?? 0;

            // Only watchlist deal buttons read the typed amount; every other origin uses the
            // instrument's own amount.
            if (parameters.Origin != Origin.WatchlistDealButtons)
            {
                return amount;
            }

            // Only the first open market-search model is consulted, even if several are docked.
            var controller = _dockingService.FindModels<SearchForMarketViewModel>().FirstOrDefault();

            if (controller == null)
            {
                return amount;
            }

            // Look up the amount typed into the Watchlist
            var row = controller.Items.FirstOrDefault(e => e.MarketId == parameters.Instrument.MarketId);

            if (row == null)
            {
                return amount;
            }

            // A non-null amount typed in the row overrides the instrument amount; a null one falls
            // back to it.
            var rowAmount = row.Data.Amount;
            if (rowAmount == null)
            {
                return amount;
            }

            return rowAmount.Value;
        }

        private async Task CreateMarketOrder(IInstrumentViewModel instrument, bool isBuy, decimal quantity)
        {
            // Without a current price nothing is sent and no message is shown.
            var priceDto = _priceProvider.GetPrice(instrument.MarketId);

            if (priceDto == null)
            {
                return;
            }

            // Uses the default allocation profile for the market's product type; if none exists
            // the request goes out with a null profile id.
            var profile = _tradingAdvisorService.GetProfiles().FirstOrDefault(p => p.ProductType == instrument.Market.ProductType && p.IsDefault);

            var isHedge = _propertyRegistry.Properties.ClientPreference.Hedge;

            // The request is kept in the field so that OnTradingActivityChanged can match the
            // resulting trade by market id and quantity.
            _submitOrder = new NewTradeOrderRequestDTO
            {
                AuditId = priceDto.AuditId,
                BidPrice = priceDto.Bid,
                OfferPrice = priceDto.Offer,
                MarketId = instrument.MarketId,
                Quantity = quantity,
                OriginInfo = new OriginInfo(Origin.OneClickOrder, isHedge),
                AutoRollover = instrument.Market.AllowRollover && _propertyRegistry.Properties.GlobalSettings.MarketSettings.AutoRollover,
                Direction = isBuy ? SolnoTix.Enums.OrderDirection.Buy : SolnoTix.Enums.OrderDirection.Sell,
                AllocationProfileId = profile?.Id,
                IsDmaMarket = instrument.Market.IsDMA
            };

            // With the hedge preference on, the order asks for the LongAndShort position method so
            // that it does not net against an opposite position.
            if (isHedge)
            {
                _submitOrder.PositionMethodId = SolnoTix.Services.Enums.OrderPositionMethodType.LongAndShort;
            }

            // The tracker is told to expect one result before the call; the result is reported
            // either through AddTradeResponse or, if the call throws, through ProcessResult in
            // OnSubmitOrderError.
            _actionTracker.SetExpectedResultCount(1);

            try
            {
                var apiResponse = await _tradingApiService.Trade(_submitOrder);

                OnSubmitOrderCompleted(_submitOrder, apiResponse);
            }
            catch (Exception exception)
            {
                // Any exception from the API call is converted to an error DTO and reported; it is
                // not rethrown to the command.
                OnSubmitOrderError(exception.ToErrorDTO());
            }
        }

        /// <summary>
        /// The price is taken from the side the order trades against, the offer for a buy and the
        /// bid for a sell. This request is not stored in the pending-order field, so no trade
        /// message unblocks anything for it.
        /// </summary>
        private async Task CreateDmaMarketOrder(IInstrumentViewModel instrument, bool isBuy, decimal quantity)
        {
            var priceDto = _priceProvider.GetPrice(instrument.MarketId);

            if (priceDto == null)
            {
                return;
            }

            var isHedge = _propertyRegistry.Properties.ClientPreference.Hedge;

            // The transaction time and the client order id are both built from the UTC clock, the
            // id to millisecond resolution.
            var order = new NewDmaOrderRequestDTO
            {
                OrderStrategy = 0,
                Order = new NewDmaOrderRequestDTO.NewDmaOrderDTO
                {
                    BuySell = isBuy ? SolnoTix.Enums.OrderDirection.Buy : SolnoTix.Enums.OrderDirection.Sell,
                    MarketId = instrument.Market.MarketId,
                    OrderQty = quantity,
                    TransactionDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                    OrderType = "1",
                    ExpireTimeMs = 3000,
                    TimeInForce = "9",
                    StopPrice = null,
                    Price = isBuy ? priceDto.Offer : priceDto.Bid,
                    ClientOrderId = $"AP.{DateTime.UtcNow:yyMMddHHmmssfff}",
                    ExpireDateTime = null
                }
            };

            // Same hedge handling as the non-DMA path, set on the inner order object.
            if (isHedge)
            {
                order.Order.PositionMethodId = SolnoTix.Services.Enums.OrderPositionMethodType.LongAndShort;
            }

            // As in the non-DMA path, exactly one result is expected, coming from either the
            // completion or the error handler.
            _actionTracker.SetExpectedResultCount(1);

            try
            {
                var apiResponse = await _tradingApiService.NewDmaOrder(order);

                OnSubmitDmaOrderCompleted(apiResponse);
            }
            catch (Exception exception)
            {
                OnSubmitOrderError(exception.ToErrorDTO());
            }
        }

        /// <summary>
        /// For cash equities the saved trade size only decides whether an amount is returned at
        /// all; the value returned is still instrument.Amount, and null lets the ticket fall back
        /// to its minimum size.
        /// </summary>
        private decimal? GetAmount(IInstrumentViewModel instrument)
        {
            // Cash equities instruments may have a trade amount stored in memory. Otherwise show minimum trade size in the trade ticket.
            if (instrument.Market.ProductType == SolnoTix.Enums.ProductType.CashEquities)
            {
                var amount = _instrumentService.Value.GetTradeSize(instrument.MarketId);

                return amount.HasValue ? instrument.Amount : null;
            }

            return instrument.Amount;
        }

        /// <summary>
        /// Reports the single expected result to the tracker, passing true, and then publishes a
        /// trade error notification.
        /// </summary>
        private void OnSubmitOrderError(ErrorDTO error)
        {
            _actionTracker.ProcessResult(true);

            _eventAggregator.SendTradeErrorNotification(error);
        }

        /// <summary>
        /// The response is always recorded; a red-card notification follows for any status other
        /// than Accepted or Pending.
        /// </summary>
        private void OnSubmitOrderCompleted(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO result)
        {
            _actionTracker.AddTradeResponse(request, result);

            if (result.Status != InstructionStatus.Accepted && result.Status != InstructionStatus.Pending)
            {
                _eventAggregator.SendRedCardNotification(result);
            }
        }
        /// <summary>
        /// A red card is shown when the response is unsuccessful or carries any status reason id
        /// other than 1.
        /// </summary>
        private void OnSubmitDmaOrderCompleted(DmaOrderResponseDTO result)
        {
            _actionTracker.AddDmaTradeResponse(result);

            if (!result.Success || result.StatusReasonId != 1)
            {
                _eventAggregator.SendDmaRedCardNotification(result);
            }
        }

        /// <summary>
        /// Opens the amend flow for one open position; the final argument is false here and true in
        /// the amalgamated variant.
        /// </summary>
        private void OnAmendPositionCommand(int positionId) => _tradingService.ChangePosition(_portfolioService.GetOpenPosition(positionId), null, null, false);

        /// <summary>
        /// _session is dereferenced directly here, because CanDeal also returns true when the
        /// session or client account is null.
        /// </summary>
        private bool CanAmendAmalgamatedPositionCommand(int marketId) => CanDeal ? _session.ActiveClientAccount.IsNfaEnabledClient : false;

        private void OnAmendAmalgamatedPositionCommand(int marketId)
        {
            // Picks positions in the market that have associated orders, and amends only the first
            // one found; with none, nothing happens.
            var position = _portfolioService.FindPositions(e => e.MarketId == marketId && e.AssociatedOrders != null);

            if (position.IsNotEmpty())
            {
                _tradingService.ChangePosition(position[0], null, null, true);
            }
        }

        /// <summary>
        /// Requires an order id of at least 1, an open position, a price with Normal status, and
        /// NFA closure not disabled for that order.
        /// </summary>
        private bool CanClosePositionCommand(ClosePositionArgs arg)
        {
            if (!CanDeal)
            {
                return false;
            }

            if (arg == null || arg.OrderId < 1)
            {
                return false;
            }

            var position = _portfolioService.GetOpenPosition(arg.OrderId);

            if (position == null)
            {
                return false;
            }

            var priceDto = _priceProvider.GetPrice(position.MarketId);

            return priceDto != null &&
                   priceDto.StatusSummary == MarketStatusSummary.Normal &&
                   !_portfolioService.IsNfaClosureDisabled(arg.OrderId);
        }

        private void OnClosePositionCommand(ClosePositionArgs arg)
        {
            // The check is repeated because Execute can be called without a prior CanExecute.
            if (!CanClosePositionCommand(arg))
            {
                return;
            }

            var position = _portfolioService.GetOpenPosition(arg.OrderId);

            if (position == null)
            {
                return;
            }

            // Both the maximum and the default amount are set to the full position size, so the
            // dialog starts by closing the whole position.
            var model = _getClosePosition();
            
            model.MaxAmount = position.Amount;
            model.Amount = position.Amount;
            model.PositionInfo = new PositionInfo
            {
                IsBuy = position.Direction == SolnoTix.Enums.OrderDirection.Buy,
                MarketId = position.MarketId,
                OrderId = position.OrderId,
                TicketId = position.TicketId,
                Origin = arg.Origin,
                KnockoutLevel = position.KnockoutLevel
            };

            // A null Market counts as non-knockout through the != true test, so it takes the
            // immediate submit path in one-click mode.
            if (position.Market?.IsKnockout != true && _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                model.SubmitCommand.Execute();

                return;
            }

            ShowClosePositionDialog(model, position.MarketId);
        }

        /// <summary>
        /// A missing price does not block closing buys; only a price whose status is not Normal
        /// does, unlike the sell check, which requires a price.
        /// </summary>
        private bool CanCloseMarketBuyPositionsCommand(int marketId)
        {
            if (!CanDeal)
            {
                return false;
            }

            var priceDto = _priceProvider.GetPrice(marketId);

            if (priceDto != null && priceDto.StatusSummary != MarketStatusSummary.Normal)
            {
                return false;
            }

            var positions = _portfolioService
                            .FindPositions(e => e.MarketId == marketId && e.IsBuy);

            return positions.Length != 0;
        }

        /// <summary>
        /// Uses the same price rule as closing buys, and additionally needs a buy position whose
        /// knockout level exactly equals the requested level.
        /// </summary>
        private bool CanCloseMarketKoPositionsCommand(KoLevelMarketOrdersParameters parameters)
        {
            if (!CanDeal)
            {
                return false;
            }

            var priceDto = _priceProvider.GetPrice(parameters.MarketId);

            if (priceDto != null && priceDto.StatusSummary != MarketStatusSummary.Normal)
            {
                return false;
            }

            var positions = _portfolioService.FindPositions(e => e.MarketId == parameters.MarketId && e.IsBuy);
            return positions.Any(p => p.KnockoutLevel.HasValue && p.KnockoutLevel.Value == parameters.KoLevel);
        }

        private void OnCloseMarketBuyPositionsCommand(int marketId) => CloseMultiplePosition(marketId, true);

        /// <summary>
        /// IsUpMarket is passed as the direction, but because a level is given,
        /// CloseMultiplePosition filters by market and level only.
        /// </summary>
        private void OnCloseMarketKoPositionsCommand(KoLevelMarketOrdersParameters parameters) => CloseMultiplePosition(parameters.MarketId, parameters.IsUpMarket, parameters.KoLevel);

        private bool CanCloseMarketSellPositionsCommand(int marketId)
        {
            if (!CanDeal)
            {
                return false;
            }

            if (!CanCloseForMarket(marketId))
            {
                return false;
            }

            var positions = _portfolioService.FindPositions(e => e.MarketId == marketId && !e.IsBuy);

            return positions.Length != 0;
        }

        /// <summary>
        /// Unlike the buy and knockout checks, this check fails when there is no price at all.
        /// </summary>
        private bool CanCloseForMarket(int marketId)
        {
            var priceDto = _priceProvider.GetPrice(marketId);

            return priceDto != null && priceDto.StatusSummary == MarketStatusSummary.Normal;
        }

        private void OnCloseMarketSellPositionsCommand(int marketId) => CloseMultiplePosition(marketId, false);

        /// <summary>
        /// Only ClosePositionCommand is refreshed; the other commands are left to re-query on their
        /// own.
        /// </summary>
        private void OnAccountChangingEvent(EventArgs args) => ClosePositionCommand?.RaiseCanExecuteChanged();

        private void OnTradingActivityChanged(Message message)
        {
            if (_submitOrder == null)
            {
                return;
            }

            // A trade matches only on market id and exact quantity; any other message, or any
            // other trade, leaves the pending request in place.
            if (message is NewTradeMessage trade && trade.MarketId == _submitOrder.MarketId && trade.Amount == _submitOrder.Quantity)
            {
                _interactionService.UnblockUI();
                _submitOrder = null;
            }
        }

        /// <summary>
        /// With a knockout level the filter is market and level, with direction ignored; without
        /// one it is market and direction. The amounts are summed, so buy positions of 2 and 3 give
        /// a maximum and default of 5.
        /// </summary>
        private void CloseMultiplePosition(int marketId, bool isBuy, decimal? koLevel = null)
        {
            IEnumerable<SolnoTix.Services.Portfolio.Positions.OpenPosition> position;
            if (koLevel.HasValue)
            {
                position = _portfolioService.FindPositions(e => e.MarketId == marketId && e.KnockoutLevel.HasValue && e.KnockoutLevel == koLevel);
            }
            else
            {
                position = _portfolioService.FindPositions(e => e.MarketId == marketId && e.IsBuy == isBuy);
            }

            if (position.IsEmpty())
            {
                return;
            }

            var amount = position.Sum(e => e.Amount);

            var model = _getClosePositions();
            
            model.MaxAmount = amount;
            model.Amount = amount;
            model.PositionInfo = new PositionInfo
            {
                IsBuy = isBuy,
                MarketId = marketId,
                Origin = Origin.CloseAllPositions,
                KnockoutLevel = koLevel
            };

            // A knockout close always goes through the dialog, even in one-click mode.
            if (!koLevel.HasValue && _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                model.SubmitCommand.Execute();

                return;
            }

            ShowClosePositionDialog(model, marketId);
        }

        private void ShowClosePositionDialog(ClosePositionViewModelBase model, int marketId)
        {
            // Reverse-position dialogs are left out of the reuse search; only close-position
            // dialogs are considered.
            var windows = _interactionService.OpenedViews.Where(x => (x.DataContext is ClosePositionViewModel || x.DataContext is ClosePositionsViewModel) && !(x.DataContext is ReversePositionViewModel)).ToArray();

            if (windows.Length == 0)
            {
                _interactionService.ShowAsyncDialog<ClosePositionView>(model, false);
            }
            else
            {
                IWindowView window = null;

                foreach (var openDialogWindow in windows)
                {
                    // A window whose DataContext is not a close model is skipped by this pattern
                    // match.
                    if (!(openDialogWindow.DataContext is ClosePositionViewModelBase viewModelAdmin))
                    {
                        continue;
                    }

                    if (viewModelAdmin.PositionInfo.MarketId != marketId)
                    {
                        continue;
                    }

                    window = openDialogWindow;
                    break;
                }

                if (window == null)
                {
                    _interactionService.ShowAsyncDialog<ClosePositionView>(model, false);
                }
                else
                {
                    // An open dialog for the same market is given the new model, instead of a
                    // second dialog being opened for that market.
                    window.DataContext = model;
                }
            }

            // Activation runs for both a new dialog and a reused one.
            model.ActivateView();
        }
    }
}
