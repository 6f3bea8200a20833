/*
 * Sends the orders that trading systems request as market trades and reacts to each response.
 * ProcessOrders takes the orders from the runner, reads one price for the chart's market and sends
 * one trade per order, passing each completed response to OnTradeResponse. A response that is
 * waiting for a quote switches off auto trading for that system and shows a message once; an error
 * response is resent, at most three times. A trade task that faults or is cancelled gets no
 * continuation, so nothing handles it.
 */
#region Directives



#endregion



#region Namespace

using System;
using System.Threading.Tasks;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
#endregion



namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public class TradingSystemOrderTracker
    {
        #region Fields

        /// <summary>
        /// Localization key for the info box, filled with the system name, market name and interval
        /// name.
        /// </summary>
        private const string TradingSystemStoppageMessageKey = "TradingSystemOrderTracker_SystemStoppageMessage";

        private readonly ITradingSystemRunner _tradingSystemRunner;
        private readonly InstrumentChartViewModel _chartViewModel;
        private readonly IPriceProvider _priceProvider;
        private readonly IInteractionService _interactionService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITradingApiService _tradingApiService;

        #endregion
        #region Constructor

        public TradingSystemOrderTracker
        (
            IPriceProvider priceProvider,
            IInteractionService interactionService,
            IPropertyRegistry propertyRegistry,
            ITradingApiService tradingApiService,
            ITradingSystemRunner tradingSystemRunner,
            InstrumentChartViewModel chartViewModel
        )
        {
            _priceProvider = priceProvider;
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;
            _tradingApiService = tradingApiService;
            _tradingSystemRunner = tradingSystemRunner;
            _chartViewModel = chartViewModel;
        }

        #endregion
        #region Methods

        public void ProcessOrders()
        {
            var orders = _tradingSystemRunner.GetOrdersToSubmit();

            // With no orders, the method returns before asking for a price.
            if (orders.Length == 0)
            {
                return;
            }

            // One price serves the whole batch, so all its trades share the same AuditId, bid and
            // offer.
            var price = _priceProvider.GetPrice(_chartViewModel.Market.MarketId);

            // Determine order rollover
            var autoRollover = _chartViewModel.Instrument.AllowRollover &&
                               _propertyRegistry.Properties.GlobalSettings.MarketSettings.AutoRollover;

            foreach (var order in orders)
            {
                // An opening order keeps its side and a closing order goes the other way, so
                // closing a buy sends Sell; Hedge chooses the LongAndShort position method and is
                // also passed into OriginInfo.
                var trade =
                    new NewTradeOrderRequestDTO
                    {
                        //Save pricing info
                        AuditId = price.AuditId,
                        Quantity = order.Amount,
                        PositionMethodId = order.Hedge
                            ? SolnoTix.Services.Enums.OrderPositionMethodType.LongAndShort
                            : SolnoTix.Services.Enums.OrderPositionMethodType.LongOrShortOnly,
                        OfferPrice = price.Offer,
                        BidPrice = price.Bid,
                        AutoRollover = autoRollover,
                        MarketId = _chartViewModel.Market.MarketId,
                        OriginInfo = new OriginInfo(order.TradingSystemTypeId, order.Hedge),
                        Direction = order.IsOpen
                            ? order.IsBuy
                                ? SolnoTix.Enums.OrderDirection.Buy
                                : SolnoTix.Enums.OrderDirection.Sell
                            : order.IsBuy
                                ? SolnoTix.Enums.OrderDirection.Sell
                                : SolnoTix.Enums.OrderDirection.Buy,
                        IsDmaMarket = _chartViewModel.Market.IsDMA
                    };

                // The continuation runs only on RanToCompletion, so reading t.Result here cannot
                // throw; order and trade are per iteration, so each continuation sees its own
                // values.
                _tradingApiService.Trade(trade)
                    .ContinueWith(
                        t => OnTradeResponse(t.Result, order.TradingSystemId, trade),
                        TaskContinuationOptions.OnlyOnRanToCompletion
                        );
            }
        }

        /// <summary>
        /// async void, so no caller can await it; attempt counts resends, starting at 0.
        /// </summary>
        private async void OnTradeResponse(SolnoTix.Services.DataObjects.Responses.ApiTradeOrderResponseDTO response,
                                                     Guid tradingSystemId, NewTradeOrderRequestDTO request, int attempt = 0)
        {
            if (response.IsWaitingQuote)
            {
                var runner = _tradingSystemRunner.Get(tradingSystemId);
                // A system that is already disabled returns here, so the message shows once even
                // when several responses wait for quotes.
                if (!runner.AutoTradeEnabled)
                {
                    return;
                }
                runner.AutoTradeEnabled = false;

                _interactionService.ShowInfoBox(TradingSystemStoppageMessageKey, new object[]
                {
                    runner.Name,
                    _chartViewModel.Market.Name,
                    _chartViewModel.SelectedInterval.FullName,
                });
            }
            else
            {
                // Attempts 0, 1 and 2 resend, so one trade is sent at most four times in all, each
                // time with the same request, old prices and AuditId included.
                if (response.Status == SolnoTix.Services.Enums.InstructionStatus.Error && attempt < 3)
                {
                    SolnoTix.Services.DataObjects.Responses.ApiTradeOrderResponseDTO retryResponse;
                    try
                    {
                        retryResponse = await _tradingApiService.Trade(request);
                    }
                    catch (Exception)
                    {
                        // A resend that faults is dropped, like a first trade that faults.
                        return;
                    }
                    // The resend's response is handled the same way, so a waiting-quote answer to
                    // a resend also stops the system.
                    OnTradeResponse(retryResponse, tradingSystemId, request, attempt + 1);
                }
            }
        }

        #endregion
    }
}
