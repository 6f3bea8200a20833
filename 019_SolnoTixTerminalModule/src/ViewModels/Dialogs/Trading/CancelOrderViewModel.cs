/*
 * Confirmation dialog that cancels one pending order, either a standard order or a DMA order. An
 * Initialize overload must be called before submit. It copies the order's identifiers and market,
 * and points _cancelOrderAction at the matching cancel routine. Submit expects exactly one result,
 * runs that routine, and hands its response or any exception to the base class handlers. The
 * submit command is wrapped with an ExitTrade KPI metric.
 */
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Services;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using SolnoTix.Services.Markets;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public class CancelOrderViewModel : DealerConfirmationViewModel
    {
        private readonly ITradingApiService _tradingApiService;

        /// <summary>
        /// Null until an Initialize overload runs; if the dialog is submitted before that, the
        /// invocation throws, and the error is caught and reported as a submit error.
        /// </summary>
        private Func<Task> _cancelOrderAction;

        protected virtual string QuestionKey => "CancelOrder_Question";
        protected virtual string HeaderKey => "CancelOrder_Header";

        /// <summary>
        /// Holds a boxed int for standard orders and a string client order id for DMA orders. Each
        /// cancel routine casts it back to the type that its Initialize overload stored.
        /// </summary>
        public object OrderId { get; private set; }
        public string TicketId { get; private set; }
        public int MarketId { get; private set; }

        /// <summary>
        /// The ticket id is passed as the format argument of both the localized question and the
        /// title.
        /// </summary>
        public override string Question => GetString(QuestionKey, TicketId);
        public override string Title => GetString(HeaderKey, TicketId);
        public override ViewType ViewType => TerminalDialogViews.CancelOrder;

        public CancelOrderViewModel(ILocalizationRegistry localizationRegistry,
            ITradingApiService tradingApiService,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IDealerActionTracker actionTracker,
            IMarketsService marketsService)
            : base(localizationRegistry,
                eventAggregator,
                terminalMessageVisitor,
                actionTracker,
                marketsService)
        {
            _tradingApiService = tradingApiService;

            DialogHeight = 125;
            DialogWidth = 370;

            SubmitCommand = SubmitCommand.WithKpi(KpiMetric.ExitTrade);
        }

        public void Initialize(PendingOrder order)
        {
            OrderId = order.OrderId;
            MarketId = order.MarketId;
            TicketId = order.TicketId;

            _cancelOrderAction = CancelPendingOrder;
        }

        public void Initialize(DmaPendingOrder order)
        {
            // DMA orders use the client order id both as the identifier and as the ticket text
            // shown in the dialog.
            OrderId = order.ClientOrderId;
            MarketId = order.MarketId;
            TicketId = order.ClientOrderId;

            _cancelOrderAction = CancelDmaPendingOrder;
        }

        protected override async Task OnSubmitCommand()
        {
            SetExpectedResultCount(1);

            try
            {
                //Cancels either the dma or normal pending order depending on the correct initializing method being called.
                await _cancelOrderAction();
            }
            catch (Exception ex)
            {
                OnSubmitError(ex);
            }
        }

        private async Task CancelDmaPendingOrder()
        {
            // The DMA cancel takes the client order id and needs no market lookup for a DMA flag.
            var result = await _tradingApiService.CancelDmaOrder((string)OrderId, MarketId);

            OnCommandCompleted(result);
        }

        private async Task CancelPendingOrder()
        {
            // An unknown market gives null here, and the DMA flag then falls back to false.
            var isDmaMarket = (MarketService.GetMarket(MarketId)?.IsDMA) ?? false;
            var result = await _tradingApiService.CancelOrder((int)OrderId, MarketId, isDmaMarket);

            OnCommandCompleted(result);
        }
    }
}
