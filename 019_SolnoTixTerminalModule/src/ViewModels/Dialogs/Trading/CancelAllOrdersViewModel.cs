/*
 * Confirmation dialog that, on submit, cancels the top-level pending orders in the portfolio in
 * parallel, with one cancel request per order. Child orders whose parent is also pending are left
 * out. The number of requests is passed to the shared dealer action tracker. Each request reports
 * its own response or exception through the base class handlers, which update that tracker.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Trading
{
    public class CancelAllOrdersViewModel : DealerConfirmationViewModel
    {
        private readonly IPortfolioService _portfolioService;
        private readonly ITradingApiService _tradingApiService;

        internal const string QuestionKey = "CancelAllOrders_Question";
        public override string Question
        {
            get { return LocalizationRegistry.CurrentProvider.GetString(QuestionKey, false); }
        }

        protected override string SubmitTextKey
        {
            get { return YesKey; }
        }

        protected override string CancelTextKey
        {
            get { return NoKey; }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.CancelAllOrders; }
        }

        public CancelAllOrdersViewModel(ILocalizationRegistry localizationRegistry,
            IPortfolioService portfolioService,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IDealerActionTracker actionTracker,
            ITradingApiService tradingApiService,
            IMarketsService marketService)
            : base(localizationRegistry,
                eventAggregator,
                terminalMessageVisitor,
                actionTracker,
                marketService)
        {
            _portfolioService = portfolioService;
            _tradingApiService = tradingApiService;

            DialogHeight = 125;
            DialogWidth = 360;
        }

        protected override Task OnSubmitCommand()
        {
            var orders = _portfolioService.GetPendingOrders();

            // Keeps an order when it has no parent id, or when its parent id matches no order in
            // the list. Example: orders 1, 2 (parent 1) and 3 (parent 9) give 1 and 3. Distinct
            // drops repeats by the order type's equality. ToArray starts each cancel task once,
            // right here.
            var tasks =
                orders.Where(parent => !parent.ParentOrderId.HasValue ||
                    orders.All(order => order.OrderId != parent.ParentOrderId.Value))
                    .Distinct()
                    .Select(CancelOrderTask)
                    .ToArray();
            
            // One expected result per cancel task; with no qualifying orders the count is zero and
            // WhenAll on the empty array completes at once.
            SetExpectedResultCount(tasks.Length);
            return Task.WhenAll(tasks);
        }

        private async Task CancelOrderTask(PendingOrder order)
        {
            // An unknown market gives null here, and the DMA flag then falls back to false.
            var isDma = (MarketService.GetMarket(order.MarketId)?.IsDMA) ?? false;

            // Each task catches its own failure and reports it through OnSubmitError, which also
            // records a failed result on the tracker, so one failed cancel does not fault the
            // combined task.
            try
            {
                var result = await _tradingApiService.CancelOrder(order.OrderId, order.MarketId, isDma);

                OnCommandCompleted(result);
            }
            catch (Exception exception)
            {
                OnSubmitError(exception);
            }
        }

        /// <summary>
        /// Cancels by the client order id through the DMA cancel call and reports the outcome the
        /// same way as CancelOrderTask.
        /// </summary>
        private async Task CancelDmaOrderTask(DmaPendingOrder order)
        {
            try
            {
                var result = await _tradingApiService.CancelDmaOrder(order.ClientOrderId, order.MarketId);

                OnCommandCompleted(result);
            }
            catch (Exception exception)
            {
                OnSubmitError(exception);
            }
        }
    }
}
