/*
 * Backs the chart context menu for a pending-order balloon, with commands to change, amend or
 * cancel the order or to strip all its attached orders. OnContextChange looks up the pending order
 * in the portfolio service by the balloon's order id and keeps it in _order. Every handler reads
 * the id it sends to the trading service from that cached order. Change, amend and cancel are
 * gated only on CanDeal, while removing attached orders also inspects the order's stop and limit
 * orders. Clear drops the cached order before the base class drops the context.
 */
using IxneDor.Collections;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using System.Linq;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class ConditionalOrderContextMenuViewModel : TradeObjectContextMenuViewModel
    {
        private readonly SolnoTix.Services.Interfaces.ISession _session;
        private readonly ITradingService _tradingService;
        private readonly IPortfolioService _portfolioService;
        /// <summary>
        /// Cached pending order for the current balloon, replaced on each context change and reset
        /// to null by Clear.
        /// </summary>
        private PendingOrder _order;
        private readonly IPropertyRegistry _propertyRegistry;

        #region Public Interface

        [Kpi(KpiMetric.ContextMenu_ChangePendingOrder)]
        [NonCheckAccess]
        public IDelegateCommand ChangePendingOrderCommand { get; }

        [Kpi(KpiMetric.ContextMenu_AmendPendingOrder)]
        [NonCheckAccess]
        public IDelegateCommand AmendPendingOrderCommand { get; }

        [NonCheckAccess]
        public IDelegateCommand RemoveAllAttachedOrdersCommand { get; }

        [Kpi(KpiMetric.ContextMenu_CancelPendingOrder)]
        public IDelegateCommand CancelPendingOrderCommand { get; }

        /// <summary>
        /// Falls back to true when the session or its client account is missing; otherwise it is
        /// false for cash-equities accounts.
        /// </summary>
        public bool CanDeal => !_session?.ActiveClientAccount?.IsCashEquitiesAccount(_session.ActiveTradingAccount) ?? true;

        #endregion

        #region Constuctor, distructor

        public ConditionalOrderContextMenuViewModel(ITradingService tradingService, IPortfolioService portfolioService, SolnoTix.Services.Interfaces.ISession session, IPropertyRegistry propertyRegistry)
        {
            _tradingService = tradingService;
            _portfolioService = portfolioService;
            _session = session;
            _propertyRegistry = propertyRegistry;

            ChangePendingOrderCommand = new DelegateCommandEx(OnChangePendingOrder, CanChangePendingOrder).WithAnalytics(new DealTicketOpenAnalytics(SolnoTix.Services.Origins.Origin.TradeFromChart));
            AmendPendingOrderCommand = new DelegateCommandEx(OnAmendPendingOrder, CanAmendPendingOrder).WithAnalytics(new DealTicketOpenAnalytics(SolnoTix.Services.Origins.Origin.TradeFromChart));
            RemoveAllAttachedOrdersCommand = new DelegateCommandEx(OnRemoveAllAttachedOrders, CanRemoveAllAttachedOrders);
            // Of the four commands, only cancel gets a KPI wrapper with the one-click/OCO check,
            // while change and amend carry deal-ticket analytics.
            CancelPendingOrderCommand = new DelegateCommandEx(OnCancelPendingOrder, CanCancelPendingOrder).WithKpi(KpiMetric.ContextMenu_CancelPendingOrder, CanInvokeAspectCommand);
        }

        #endregion

        #region Private Methods

        private bool CanCancelPendingOrder()
        {
            return CanDeal;
        }

        private bool CanChangePendingOrder()
        {
            return CanDeal;
        }

        private bool CanInvokeAspectCommand()
        {
            // False only when one-click trade mode and OCO cancel are both enabled.
            return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || !_propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled;
        }

        private void OnCancelPendingOrder()
        {
            _tradingService.CancelPendingOrder(_order.OrderId);
        }

        private bool CanRemoveAllAttachedOrders()
        {

            if (!CanDeal || _order == null)
            {
                return false;
            }


            // Knockout stops are ignored here: if no stop is an ordinary one, the answer falls to
            // whether any limit order exists. For example, one knockout stop and no limits gives
            // false, and one knockout stop plus a limit gives true. Any ordinary stop gives true.
            if (_order.StopOrders.IsEmpty() || _order.StopOrders.Where(so => !so.IsKnockoutStop).IsEmpty())
            return !_order.LimitOrders.IsEmpty();

            return true;
        }

        private void OnRemoveAllAttachedOrders()
        {
            _tradingService.RemoveAllAttachedOrders(_order.OrderId);
        }

        private bool CanAmendPendingOrder()
        {
            return CanDeal;
        }

        private void OnAmendPendingOrder()
        {
            _tradingService.AmendPendingOrder(_order.OrderId);
        }

        private void OnChangePendingOrder()
        {
            _tradingService.ChangePendingOrder(_order.OrderId, null);
        }

        #endregion

        #region Overriden methods

        public override void Clear()
        {
            // The cached order is cleared before the base class nulls the context and chart model.
            _order = null;
            base.Clear();
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // The order can be null if the portfolio has no pending order with that id; the
            // handlers then dereference it, while CanRemoveAllAttachedOrders reports false.
            _order = _portfolioService.GetPendingOrder(((OrderBalloon)Context.AssociatedObject).OrderId);
            // Re-queried here because CanRemoveAllAttachedOrders depends on the order just loaded.
            RemoveAllAttachedOrdersCommand.RaiseCanExecuteChanged();
            AmendPendingOrderCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
