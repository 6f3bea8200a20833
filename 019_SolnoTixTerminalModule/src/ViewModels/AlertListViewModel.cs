/*
 * Keeps a grid list of price alerts in step with alert list change events. It removes rows whose
 * alert ids are gone, updates existing rows in place and appends rows for new alerts. Edit, delete
 * and delete-all are forwarded to the shared alert commands, and edit receives this view model,
 * which exposes the selection through IUpdateAlertParameters. A version counter lets only the
 * latest refresh keep adding rows, and OnClose clears the rows and unsubscribes.
 */
using IxneDor.Collections;
using SolnoTix.Interfaces;
using GALVENO.UI.Business;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Origins;
using Prism.Events;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Список Алертів
    /// </summary>
    public sealed class AlertListViewModel : ListViewModel<AlertListDataRow>, IUpdateAlertParameters
    {
        private readonly IDataFormatter _dataFormatter;
        private readonly IAlertCommands _alertCommands;
        private readonly IInstrumentService _instrumentService;
        /// <summary>
        /// Incremented at the start of each refresh; a refresh whose captured value no longer
        /// matches stops adding rows.
        /// </summary>
        private int _refreshVersion;

        /// <summary>
        /// Повідомлення про зміни у сітці
        /// </summary>
        public IGridAware Grid { get; }

        /// <summary>
        /// Команда - Редагувати алерти
        /// </summary>
        public IDelegateCommand EditAlertCommand { get; }

        /// <summary>
        /// Команда - видалити алерти
        /// </summary>
        public IDelegateCommand DeleteAlertCommand { get; }

        /// <summary>
        /// Команда - видалити усі алерти
        /// </summary>
        public IAsyncCommand DeleteAllCommand { get; }

        public AlertListViewModel(
            IAlertService alertService,
            IEventAggregator eventAggregator,
            IAlertCommands alertCommands,
            ILocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IInstrumentService instrumentService,
            IGridAware gridAware)
            : base(localizationRegistry, eventAggregator)
        {
            _alertCommands = alertCommands;
            _dataFormatter = dataFormatter;
            _instrumentService = instrumentService;
            Grid = AddChild(gridAware);

            EditAlertCommand = new DelegateCommandEx(OnEditAlert, CanEditAlertExecuted);
            DeleteAlertCommand = new DelegateCommandEx(OnDeleteAlert, CanDeleteAlertExecuted);

            DeleteAllCommand = new AsyncCommand(OnDeleteAllCommand, CanDeleteAllCommand);

            EventAggregator.GetEvent<AlertListChangedEvent>().Subscribe(RefreshAlerts, ThreadOption.UIThread);

            // Initial load uses the same path as later change events, starting from an empty list.
            RefreshAlerts(alertService.ListAll());
        }

        private async Task OnDeleteAllCommand()
        {
            await _alertCommands.DeleteAllCommand.ExecuteAsync();
        }

        private bool CanDeleteAllCommand()
        {
            return HasItems;
        }

        private bool CanEditAlertExecuted()
        {
            // The edit command receives this view model and reads the selected alert and the
            // PriceAlerts origin from it.
            return SelectedItem != null && _alertCommands.EditCommand.CanExecute(this);
        }

        private void OnEditAlert()
        {
            if (SelectedItem != null)
            {
                _alertCommands.EditCommand.Execute(this);
            }
        }

        private bool CanDeleteAlertExecuted()
        {
            // With no selection, a null alert is passed to the shared command's CanExecute.
            return _alertCommands.DeleteCommand.CanExecute(SelectedItem?.Alert);
        }

        private void OnDeleteAlert()
        {
            _alertCommands.DeleteCommand.Execute(SelectedItem?.Alert);
        }

        public override void OnClose()
        {
            base.OnClose();
            Items.Clear();
            EventAggregator.GetEvent<AlertListChangedEvent>().Unsubscribe(RefreshAlerts);
        }

        /// <summary>
        /// A selection change re-evaluates the per-alert commands, and a collection change
        /// re-evaluates delete-all because it depends on HasItems.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            EditAlertCommand.RaiseCanExecuteChanged();
            DeleteAlertCommand.RaiseCanExecuteChanged();
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            DeleteAllCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Example: rows for ids A and B and an event with B and C. Row A is removed, row B is
        /// updated in place, and C's instrument model is awaited before its row is appended.
        /// </summary>
        private async void RefreshAlerts(Alert[] alerts)
        {
            var version = ++_refreshVersion;
            var selectedItemId = SelectedItem?.Alert.Id;
            // Selection is cleared before Items change and reassigned by id as the loop reaches
            // the previously selected alert.
            SelectedItem = null;

            // If the event contains a duplicate id, the first copy adds the row and the second
            // finds that row and updates it.
            var exists = alerts.Select(a => a.Id).Distinct().ToArray();

            var toDelete = Items.Where(item => !exists.Contains(item.Alert.Id)).ToArray();
            Items.RemoveRange(toDelete);

            foreach (var alert in alerts)
            {
                var alertId = alert.Id;
                var existing = Items.FirstOrDefault(p => p.Alert.Id == alertId);
                if (existing == null)
                {
                    // Each new row awaits its instrument model, so rows are added one at a time
                    // and another refresh may interleave at this await; a superseded refresh stops here.
                    var model = await _instrumentService.GetModelAsync(alert.MarketId);
                    if (version != _refreshVersion)
                    {
                        return;
                    }
                    Items.Add(new AlertListDataRow(alert, LocalizationRegistry, EventAggregator, model,
                            _dataFormatter));
                }
                else
                {
                    existing.UpdateRow(alert);
                }

                // For an alert that already had a row, the row whose id matches the earlier
                // selection is reselected.
                if (alertId == selectedItemId)
                {
                    SelectedItem = existing;
                }
            }
        }

        /// <summary>
        /// The edit command reads the selected alert through this explicit implementation; it is
        /// null when nothing is selected.
        /// </summary>
        Alert IUpdateAlertParameters.Alert => SelectedItem?.Alert;

        Origin IUpdateAlertParameters.Origin => Origin.PriceAlerts;
    }
}
