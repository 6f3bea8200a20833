/*
 * Context menu for an indicator order balloon, with one command that removes the order.
 * OnContextChange copies the order id from the clicked balloon, and the command removes that id
 * through IndicatorOrderManager.
 */
using System;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class IndicatorOrderContextMenuViewModel : TradeObjectContextMenuViewModel
    {
        private Guid _orderId;

        public IDelegateCommand RemoveIndicatorOrderCommand { get; private set; }

        public IndicatorOrderContextMenuViewModel()
        {
            RemoveIndicatorOrderCommand = new DelegateCommandEx(OnRemoveIndicatorOrder);
        }

        private void OnRemoveIndicatorOrder()
        {
            ChartModel.IndicatorOrderManager.Remove(_orderId);
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // The direct cast throws InvalidCastException if the clicked object is not an
            // IndicatorOrderBalloon.
            _orderId = ((IndicatorOrderBalloon)Context.AssociatedObject).OrderId;
        }
    }
}
