/*
 * Drives the chart context menu for an attached-order balloon, offering to change or remove that
 * order through the trading service. Init on the base class calls OnContextChange, which reads the
 * order id from the balloon. Both command handlers then pass that stored id on. Both commands are
 * enabled only while CanDeal holds, and the remove command also hands CanInvokeAspectCommand to
 * its KPI wrapper.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class AttachedOrderContextMenuViewModel : TradeObjectContextMenuViewModel
    {
        private readonly ITradingService _tradingService;
        /// <summary>
        /// Zero until OnContextChange copies the id from the balloon, and replaced each time the
        /// menu context changes.
        /// </summary>
        private int _orderId;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly SolnoTix.Services.Interfaces.ISession _session;

        #region Public Interface

        [Kpi(KpiMetric.ContextMenu_ChangeAttachedOrder)]
        [NonCheckAccess]
        public IDelegateCommand ChangeAttachedOrderCommand { get; }

        [Kpi(KpiMetric.ContextMenu_RemoveAttachedOrder)]
        public IDelegateCommand RemoveAttachedOrderCommand { get; }

        /// <summary>
        /// True when the session or its client account is missing, because the negated null falls
        /// back to true. Otherwise it is true only when the client account is not a cash-equities
        /// account for the active trading account.
        /// </summary>
        public bool CanDeal => !_session?.ActiveClientAccount?.IsCashEquitiesAccount(_session.ActiveTradingAccount) ?? true;

        #endregion

        #region Constuctor, distructor      

        public AttachedOrderContextMenuViewModel(ITradingService tradingService, IPropertyRegistry propertyRegistry, SolnoTix.Services.Interfaces.ISession session)
        {
            _tradingService = tradingService;
            _propertyRegistry = propertyRegistry;
            _session = session;
            
            ChangeAttachedOrderCommand = new DelegateCommandEx(OnChangeAttachedOrder, CanChangeOrderCommand).WithAnalytics(new DealTicketOpenAnalytics(SolnoTix.Services.Origins.Origin.TradeFromChart));
            RemoveAttachedOrderCommand = new DelegateCommandEx(OnRemoveAttachedOrder, CanRemoverOrderCommand).WithKpi(KpiMetric.ContextMenu_RemoveAttachedOrder, CanInvokeAspectCommand);
        }

        #endregion

        #region Private Methods

        private bool CanRemoverOrderCommand()
        {
            return CanDeal;
        }

        private bool CanChangeOrderCommand()
        {
            return CanDeal;
        }

        private void OnRemoveAttachedOrder()
        {
            _tradingService.RemoveAttachedOrder(_orderId);
        }

        private bool CanInvokeAspectCommand()
        {
            // False only when one-click trade mode and OCO cancel are both on; for example,
            // one-click on with OCO cancel off gives true.
            return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode || !_propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled;
        }

        private void OnChangeAttachedOrder()
        {
            _tradingService.ChangeAttachedOrder(_orderId, null);
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // The cast throws InvalidCastException if the context carries any object other than an
            // AttachedOrderBalloon.
            _orderId = ((AttachedOrderBalloon)Context.AssociatedObject).OrderId;
        }

        #endregion
    }
}
