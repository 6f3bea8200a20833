/*
 * Context-menu view model for a price alert on the chart. On each context change it looks up the
 * alert through the alert service, using the AlertId of the associated PriceAlertObject, and then
 * refreshes both commands' availability. Editing passes this object to the shared edit command as
 * IUpdateAlertParameters, exposing the current alert and a fixed chart origin. Removing passes the
 * alert itself to the delete command.
 */
using System;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public sealed class AlertContextMenuViewModel : TradeObjectContextMenuViewModel, Business.Alerts.IUpdateAlertParameters
    {
        private readonly Business.Alerts.IAlertCommands _alertCommands;
        private readonly Business.Alerts.IAlertService _alertService;
        private Business.Alerts.Alert _alert;
        /// <summary>
        /// Explicit interface members are read only by the edit command, which receives this object
        /// rather than the alert.
        /// </summary>
        Business.Alerts.Alert Business.Alerts.IUpdateAlertParameters.Alert { get { return _alert; } }
        SolnoTix.Services.Origins.Origin Business.Alerts.IUpdateAlertParameters.Origin { get { return SolnoTix.Services.Origins.Origin.TradeFromChart; } }
        public IDelegateCommand ChangeAlertCommand { get; private set; }
        public IDelegateCommand RemoveAlertCommand { get; private set; }

        public AlertContextMenuViewModel(Business.Alerts.IAlertCommands alertCommands, Business.Alerts.IAlertService alertService)
        {
            if (alertCommands == null) throw new ArgumentNullException("alertCommands");
            if (alertService == null) throw new ArgumentNullException("alertService");
            _alertCommands = alertCommands;
            _alertService = alertService;
            ChangeAlertCommand = new DelegateCommandEx(OnChangeAlert, CanChangeAlert);
            RemoveAlertCommand = new DelegateCommandEx(OnRemoveAlert, CanRemoveAlert);
        }

        /// <summary>
        /// With no context applied yet, or after Clear, the delete command is queried with a null
        /// alert.
        /// </summary>
        private bool CanRemoveAlert()
        {
            return _alertCommands.DeleteCommand.CanExecute(_alert);
        }

        private bool CanChangeAlert()
        {
            return _alertCommands.EditCommand.CanExecute(this);
        }

        private void OnRemoveAlert()
        {
            _alertCommands.DeleteCommand.Execute(_alert);
        }

        private void OnChangeAlert()
        {
            _alertCommands.EditCommand.Execute(this);
        }

        /// <summary>
        /// The alert reference is dropped before the base clears its own state.
        /// </summary>
        public override void Clear()
        {
            _alert = null;
            base.Clear();
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // The associated object must be a PriceAlertObject; any other object throws
            // InvalidCastException.
            _alert = _alertService.GetById(((Charts.ChartObjects.Implementations.Trading.PriceAlertObject)Context.AssociatedObject).AlertId);
            // Availability depends on the alert just resolved, so both commands are re-queried
            // after the lookup.
            ChangeAlertCommand.RaiseCanExecuteChanged();
            RemoveAlertCommand.RaiseCanExecuteChanged();
        }
    }
}
