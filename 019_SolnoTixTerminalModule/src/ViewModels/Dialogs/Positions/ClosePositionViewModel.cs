/*
 * Dialog view models for closing, reversing and bulk-closing positions. Each class plugs into
 * ClosePositionViewModelBase or ClosePositionsViewModelBase by overriding the question text, the
 * view type, the origin and the rule that picks which positions to close. Reversal is a two-step
 * flow on the shared DealerActionTracker.OnSuccess callback: the close is submitted first, and its
 * success callback opens an opposite order, either DMA or standard. Only the success of that
 * second order sets DialogResult. The order of callback assignments therefore matters: each
 * handler must be installed before the request whose success it is meant to handle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Origins;
using SolnoTix.Enums;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Positions
{
    /// <summary>
    /// Closes a single position. It adds KPI tracking to the base submit command and narrows when
    /// the amount may be edited.
    /// </summary>
    public class ClosePositionViewModel : ClosePositionViewModelBase
    {
        /// <summary>
        /// The amount is editable only when the base allows it and the portfolio service does not
        /// report that NFA amounts are disabled.
        /// </summary>
        public override bool IsAmountEnabled => base.IsAmountEnabled && !PortfolioService.IsNfaAmountDisabled();

        public ClosePositionViewModel(IPriceProvider priceProvider
                                     , IDataFormatter dataFormatter
                                     , ILocalizationRegistry localizationRegistry
                                     , Prism.Events.IEventAggregator eventAggregator
                                     , ITerminalMessageVisitor terminalMessageVisitor
                                     , IDealerActionTracker actionTracker
                                     , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                     , IInstrumentService instrumentService
                                     , IPerformanceService performanceService
                                     , ITradingApiService tradingApiService
                                     , IMarketsService marketsService) : base(priceProvider
                                                                            , dataFormatter
                                                                            , localizationRegistry
                                                                            , portfolioService
                                                                            , eventAggregator
                                                                            , terminalMessageVisitor
                                                                            , actionTracker
                                                                            , instrumentService
                                                                            , performanceService
                                                                            , tradingApiService
                                                                            , marketsService)
        {
            // Replaces the submit command built by the base constructor with the result of WithKpi
            // for the PositionsClosed metric. This relies on the base having already assigned
            // SubmitCommand by the time this body runs.
            SubmitCommand = SubmitCommand.WithKpi(KpiMetric.PositionsClosed);
        }
    }
    
    /// <summary>
    /// Close multiple selected positions in one go, in the positions windows.
    /// Note: This is different from the bulk close, which is executed on an entire market.
    /// That bulk close is implemented in <see cref="CloseMarketPositionsViewModel"/>.
    /// </summary>
    public class ClosePositionsViewModel : ClosePositionViewModelBase
    {
        /// <summary>
        /// Localization key for the confirmation text. It is internal so other code in the assembly
        /// can refer to the same key.
        /// </summary>
        internal const string QuestionKey = "ClosePositionsViewModel_Question";

        public override string Question => GetString(QuestionKey);

        public override ViewType ViewType => TerminalDialogViews.ClosePositions;

        /// <summary>
        /// Same rule as the single-position close: base permission and no NFA amount restriction.
        /// </summary>
        public override bool IsAmountEnabled => base.IsAmountEnabled && !PortfolioService.IsNfaAmountDisabled();

        #region Constructors

        public ClosePositionsViewModel(IPriceProvider priceProvider
                                     , IDataFormatter dataFormatter
                                     , ILocalizationRegistry localizationRegistry
                                     , Prism.Events.IEventAggregator eventAggregator
                                     , ITerminalMessageVisitor terminalMessageVisitor
                                     , IDealerActionTracker actionTracker
                                     , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                     , IInstrumentService instrumentService
                                     , IPerformanceService performanceService
                                     , ITradingApiService tradingApiService
                                     , IMarketsService marketsService) : base(priceProvider
                                                                            , dataFormatter
                                                                            , localizationRegistry
                                                                            , portfolioService
                                                                            , eventAggregator
                                                                            , terminalMessageVisitor
                                                                            , actionTracker
                                                                            , instrumentService
                                                                            , performanceService
                                                                            , tradingApiService
                                                                            , marketsService)
        {
            
        }

        #endregion

        /// <summary>
        /// Returns the order ids of every position grouped with the selected one, and these are
        /// what get closed together. For example, with a non-knockout buy on market 5, and open
        /// positions buy 5, sell 5 and buy 7, only the buy on market 5 is returned.
        /// </summary>
        protected override int[] GetPositionsToClose(PositionInfo position)
        {
            int[] ids;

            // A knockout position is grouped by its knockout level rather than by direction.
            if (position.KnockoutLevel != null)
            {
                // Direction is not compared on this path, so buys and sells on the same market at
                // the same knockout level are all included.
                ids = PortfolioService
                      .FindPositions(e => e.MarketId == position.MarketId
                                        && e.Market.IsKnockout)
                      .Where(p => p.KnockoutLevel.HasValue && p.KnockoutLevel.Value == position.KnockoutLevel.Value)
                      .Select(e => e.OrderId)
                      .ToArray();
            }
            else
            {
                // For ordinary positions the group is every position in the same market and
                // direction.
                ids = PortfolioService
                        .FindPositions(e => e.MarketId == position.MarketId && e.IsBuy == position.IsBuy)
                        .Select(e => e.OrderId)
                        .ToArray();
            }    

            return ids;
        }
    }

    /// <summary>
    /// Reverse an entire market position (reverse button on the market watch panel)
    /// </summary>
    public class ReverseMarketPositionsViewModel : ReversePositionViewModel
    {
        public override ViewType ViewType => TerminalDialogViews.ReverseMarketPositions;

        #region Constructors

        public ReverseMarketPositionsViewModel(IPriceProvider priceProvider
                                             , IDataFormatter dataFormatter
                                             , ILocalizationRegistry localizationRegistry
                                             , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                             , Prism.Events.IEventAggregator eventAggregator
                                             , ITerminalMessageVisitor terminalMessageVisitor
                                             , IDealerActionTracker actionTracker
                                             , IInstrumentService instrumentService
                                             , IPerformanceService performanceService
                                             , ITradingApiService tradingApiService
                                             , IMarketsService marketsService) : base(priceProvider
                                                                                    , dataFormatter
                                                                                    , localizationRegistry
                                                                                    , portfolioService
                                                                                    , eventAggregator
                                                                                    , terminalMessageVisitor
                                                                                    , actionTracker
                                                                                    , instrumentService
                                                                                    , performanceService
                                                                                    , tradingApiService
                                                                                    , marketsService)
        {

        }

        #endregion

        /// <summary>
        /// Picks every position in the same market and direction, regardless of knockout level. The
        /// reverse step that follows is still built from PositionInfo alone.
        /// </summary>
        protected override int[] GetPositionsToClose(PositionInfo position)
        {
            return PortfolioService
                    .FindPositions(e => e.MarketId == position.MarketId && e.IsBuy == position.IsBuy)
                    .Select(e => e.OrderId)
                    .ToArray();
        }
    }

    /// <summary>
    /// Reverses one position by closing it and then opening an opposite order once the close
    /// succeeds.
    /// </summary>
    public class ReversePositionViewModel : ClosePositionViewModelBase
    {
        /// <summary>
        /// The confirmation text includes the ticket id of the position being reversed.
        /// </summary>
        public override string Question => GetString("ReversePosition_Question", PositionInfo.TicketId);

        public override ViewType ViewType => TerminalDialogViews.ReversePosition;

        /// <summary>
        /// The amount can never be edited for a reversal.
        /// </summary>
        public override bool IsAmountEnabled => false;

        public override string Title => LocalizationRegistryHelper.GetString(LocalizationRegistry, "Text_Reverse");

        #region Constructors

        public ReversePositionViewModel(IPriceProvider priceProvider
                                      , IDataFormatter dataFormatter
                                      , ILocalizationRegistry localizationRegistry
                                      , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                      , Prism.Events.IEventAggregator eventAggregator
                                      , ITerminalMessageVisitor terminalMessageVisitor
                                      , IDealerActionTracker actionTracker
                                      , IInstrumentService instrumentService
                                      , IPerformanceService performanceService
                                      , ITradingApiService tradingApiService
                                      , IMarketsService marketsService) : base(priceProvider
                                                                             , dataFormatter
                                                                             , localizationRegistry
                                                                             , portfolioService
                                                                             , eventAggregator
                                                                             , terminalMessageVisitor
                                                                             , actionTracker
                                                                             , instrumentService
                                                                             , performanceService
                                                                             , tradingApiService
                                                                             , marketsService)
        {

        }

        #endregion

        /// <summary>
        /// The handler must be installed before the base submits the close, so that the tracker's
        /// success for the close triggers the opening step.
        /// </summary>
        protected override Task OnSubmitCommand()
        {
            DealerActionTracker.OnSuccess = OnSuccessClosePosition;

            return base.OnSubmitCommand();
        }

        /// <summary>
        /// Overwrites whatever origin the base set, so the new order is recorded as coming from a
        /// reversal.
        /// </summary>
        protected override NewTradeOrderRequestDTO CreateReverseOrder(PositionInfo position, Guid requestId)
        {
            var orderDto = base.CreateReverseOrder(position, requestId);

            orderDto.OriginInfo = new OriginInfo(Origin.ReversePosition);

            return orderDto;
        }

        /// <summary>
        /// Closes a position & creates an opposite order to the current open position
        /// </summary>
        private async void OnSuccessClosePosition()
        {
            // Declared outside the try block so the result can be used after the lookup's error
            // handling.
            bool isDma;

            try
            {
                // If the market lookup throws, the error is reported and no opposite order is
                // placed, even though the close has already succeeded.
                var market = await MarketService.GetMarketAsync(PositionInfo.MarketId);

                // A market that cannot be found is treated as non-DMA and goes down the standard
                // trade path.
                isDma = market != null && market.IsDMA;
            }
            catch (Exception e)
            {
                OnSubmitError(e);

                return;
            }

            if (isDma)
            {
                // DMA markets take a separate request type and endpoint.
                await CreateDmaOrder();

                return;
            }

            // The same request id is passed to the performance counter and to the order, so the
            // timing can be matched to this request.
            var requestId = Guid.NewGuid();

            PerformanceService.Start(PerformanceCounterType.TradingActions, TradingEventAction.OpenPosition, requestId);

            var orderDto = CreateReverseOrder(PositionInfo, requestId);

            // Replaces the callback before the trade is sent, so the success of the new trade
            // closes the dialog instead of running this method again and opening another order.
            DealerActionTracker.OnSuccess = () =>
                {
                    DialogResult = true;
                };

            // The method is async void, so exceptions cannot reach a caller. They must be caught
            // here and routed to OnSubmitError.
            try
            {
                await CreateTrade(orderDto);
            }
            catch (Exception e)
            {
                OnSubmitError(e);
            }
        }

        /// <summary>
        /// DMA counterpart of the standard path. It swaps the success callback to close the dialog
        /// and then sends the DMA trade, reporting any exception.
        /// </summary>
        private async Task CreateDmaOrder()
        {
            var dmaOrderDto = CreateDmaRequest();

            // Set before sending for the same reason as the standard path: the next success must
            // only close the dialog.
            DealerActionTracker.OnSuccess = () =>
                {
                    DialogResult = true;
                };

            try
            {
                await CreateDmaTrade(dmaOrderDto);
            }
            catch (Exception e)
            {
                OnSubmitError(e);
            }
        }

        /// <summary>
        /// Builds a DMA order opposite to PositionInfo for its full amount, priced at the side a
        /// trade in that direction would execute at. For example, for a long position quoted at bid
        /// 100.2 and offer 100.5, the result is a Sell at 100.2.
        /// </summary>
        private NewDmaOrderRequestDTO CreateDmaRequest()
        {
            // The new order takes the opposite direction to the position being reversed.
            var direction = PositionInfo.IsBuy ? OrderDirection.Sell : OrderDirection.Buy;

            // The price is read once, so the direction check and the chosen bid or offer come from
            // the same quote.
            var price = PriceProvider.GetPrice(PositionInfo.MarketId);

            // The transaction time is formatted with the invariant culture so the timestamp text
            // does not depend on the user's locale.
            var orderDto = new NewDmaOrderRequestDTO
            {
                OrderStrategy = 0,
                Order = new NewDmaOrderRequestDTO.NewDmaOrderDTO()
                {
                    BuySell = direction,
                    MarketId = PositionInfo.MarketId,
                    OrderQty = PositionInfo.Amount,

                    TransactionDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture),
                    OrderType = "1",
                    ExpireTimeMs = 3000L,
                    TimeInForce = "9", 
                    StopPrice = null,
                    Price = direction == OrderDirection.Buy ? price.Offer : price.Bid,
                    ClientOrderId = string.Format("AP.{0:yyMMddHHmmssfff}", DateTime.UtcNow),
                    ExpireDateTime = null,
                }
            };

            return orderDto;
        }
    }

    /// <summary>
    /// Closes every open position whose market status summary is Normal, and shows a warning
    /// question when some positions will be skipped.
    /// </summary>
    public class CloseAllPositionsViewModel : ClosePositionsViewModelBase
    {
        internal const string QuestionKey = "CloseAllPositions_Question";
        internal const string WarningQuestionKey = "CloseAllPositions_ClosedMarketsQuestion";

        #region Properties

        /// <summary>
        /// Computed once in the constructor and not refreshed if market statuses change while the
        /// dialog is open.
        /// </summary>
        public bool AllPositionsCanBeClosed { get; }

        /// <summary>
        /// Example: with three open positions, one of them in a market whose summary is not Normal,
        /// this flag is false and the closed-markets warning text is shown.
        /// </summary>
        public override string Question => GetString(AllPositionsCanBeClosed ? QuestionKey : WarningQuestionKey);

        public override ViewType ViewType => TerminalDialogViews.CloseAllPositions;

        #endregion

        #region Constructors

        public CloseAllPositionsViewModel(IPriceProvider priceProvider
                                        , ILocalizationRegistry localizationRegistry
                                        , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                        , Prism.Events.IEventAggregator eventAggregator
                                        , ITerminalMessageVisitor terminalMessageVisitor
                                        , IDealerActionTracker actionTracker
                                        , ITradingApiService tradingApiService
                                        , IMarketsService marketsService) : base(priceProvider
                                                                               , portfolioService
                                                                               , localizationRegistry
                                                                               , eventAggregator
                                                                               , terminalMessageVisitor
                                                                               , actionTracker
                                                                               , tradingApiService
                                                                               , marketsService)
        {
            // Note: The below line is only to determine if all of the positions can be closed,
            // or if the Warning message needs to be shown.
            AllPositionsCanBeClosed = PortfolioService.GetOpenPositions().All(IsMarketStatusNormal);
        }

        #endregion

        /// <summary>
        /// The status is evaluated again at submit time, so the set closed can differ from the
        /// constructor's snapshot. In the three-position example, the two positions in Normal
        /// markets are returned.
        /// </summary>
        protected override IEnumerable<OpenPosition> GetPositionsToClose()
        {
            return PortfolioService.FindPositions(IsMarketStatusNormal);
        }

        protected override Origin Origin => Origin.CloseAllPositions;

        /// <summary>
        /// Any summary other than Normal excludes the position.
        /// </summary>
        private bool IsMarketStatusNormal(OpenPosition p)
        {
            return PriceProvider.GetStatusSummary(p.MarketId) == MarketStatusSummary.Normal;
        }
    }

    /// <summary>
    /// Closes every position in one market, in both directions. The caller supplies the market id
    /// and name.
    /// </summary>
    public class CloseMarketPositionsViewModel : ClosePositionsViewModelBase
    {
        internal const string QuestionKey = "CloseMarketPositions_Question";

        /// <summary>
        /// The localized text is formatted with the market name. A null MarketName is inserted as
        /// empty text by string.Format.
        /// </summary>
        public override string Question => string.Format(LocalizationRegistry.CurrentProvider.GetString(QuestionKey), MarketName);

        /// <summary>
        /// Must be set before submit. Left at its default of 0, it only matches positions whose
        /// MarketId is 0.
        /// </summary>
        public int MarketId { get; set; }
        public string MarketName { get; set; }

        public override ViewType ViewType => TerminalDialogViews.CloseMarketPositions;

        #region Constructors

        public CloseMarketPositionsViewModel(IPriceProvider priceProvider
                                           , ILocalizationRegistry localizationRegistry
                                           , SolnoTix.Services.Portfolio.IPortfolioService portfolioService
                                           , Prism.Events.IEventAggregator eventAggregator
                                           , ITerminalMessageVisitor terminalMessageVisitor
                                           , IDealerActionTracker actionTracker
                                           , ITradingApiService tradingApiService
                                           , IMarketsService marketsService) : base(priceProvider
                                                                                  , portfolioService
                                                                                  , localizationRegistry
                                                                                  , eventAggregator
                                                                                  , terminalMessageVisitor
                                                                                  , actionTracker
                                                                                  , tradingApiService
                                                                                  , marketsService)
        {
        }

        #endregion

        protected override IEnumerable<OpenPosition> GetPositionsToClose()
        {
            // No direction filter is applied, so long and short positions in the market are closed
            // together.
            return PortfolioService.FindPositions(e => e.MarketId == MarketId);
        }

        protected override Origin Origin => Origin.CloseAllPositionsForMarket;
    }
}
