/*
 * Dialog that lists the trading systems attached to charts. Add, delete, properties and
 * show-events forward to the selected row's trading systems model, with DefaultChart's model
 * preferred for adding; start/stop delegates to the selected row's own command. Each row's
 * PropertyChanged is watched, so when a row reports IsItemStarted, the Start/Stop caption and the
 * properties command are re-evaluated. The same happens on every selection change, and rows are
 * unsubscribed before each refill and resubscribed afterwards.
 */
using System.ComponentModel;
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using Prism.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.Helpers;
using IxneDor.Monads;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedTradingSystemViewModel : AttachedAlgorithmViewModel<AttachedTradingSystemDataRow>
    {
        private string _startTradingSystemEventsCommandText;

        /// <summary>
        /// Plain auto-properties without change notification; changing them after binding is not
        /// announced to the view.
        /// </summary>
        public bool IsAddTradingSystemButtonVisible { get; set; } = false;

        public bool IsStartStopColumnVisible { get; set; } = true;

        public IDelegateCommand StartStopCommand { get; }

        /// <summary>
        /// Caption for the start/stop button, localized from the selected row's started state.
        /// </summary>
        public string StartTradingSystemEventsCommandText
        {
            get { return _startTradingSystemEventsCommandText; }
            private set { Set(ref _startTradingSystemEventsCommandText, value); }
        }

        protected override string KeyTitle { get; } = "AttachedTradingSystems_Title";

        private ITradingSystemsViewModel TradingSystemsModel => SelectedItem?.Model;

        /// <summary>
        /// False when nothing is selected or when any link down to the adapter is null.
        /// </summary>
        private bool IsSelectedItemStarted => SelectedItem?.ChartObject?.Adapter?.AutoTradeEnabled ?? false;

        public override ViewType ViewType => DialogViews.AttachedTradingSystem;

        public AttachedTradingSystemViewModel
        (
            ObjectSource<AttachedTradingSystemDataRow> objectSource,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator
        )
            : base(objectSource, localizationRegistry, eventAggregator)
        {
            AddCommand = new DelegateCommandEx(OnAddCommand, CanAddCommand);
            DeleteCommand = new DelegateCommandEx(OnDeleteCommand, CanDeleteCommand);
            PropertiesCommand = new DelegateCommandEx(OnPropertiesCommand, CanPropertiesCommand);
            ShowEventsCommand = new DelegateCommandEx(OnShowEventsCommand, CanShowEventsCommand);
            StartStopCommand = new DelegateCommandEx(OnStartStopCommand, CanStartStopCommand);

            // Sets the initial caption. PropertiesCommand must already exist here, because
            // OnItemStartedChanged raises its CanExecuteChanged.
            OnItemStartedChanged();
        }
        
        private void OnStartStopCommand()
        {
            if (SelectedItem == null) return;            

            SelectedItem.StartStopCommand.Execute();
        }

        private bool CanStartStopCommand()
        {
            // Follows the row's own rule: enabled only when the row's model can start or stop its
            // adapter.
            return SelectedItem?.StartStopCommand.CanExecute() ?? false;
        }
        
        private bool CanDeleteCommand()
        {
            return TradingSystemsModel?.DeleteTradingSystemCommand.CanExecute(SelectedItem.ChartObject.Adapter) ?? false;
        }

        private bool CanPropertiesCommand()
        {
            // Editing properties is also blocked while the selected system is auto-trading. With
            // no selection, the null check yields false before SelectedItem is dereferenced.
            return (TradingSystemsModel?
                .EditTradingSystemPropertiesCommand.CanExecute(SelectedItem.ChartObject) ?? false) && !SelectedItem.ChartObject.Adapter.AutoTradeEnabled;
        }

        private bool CanShowEventsCommand()
        {
            return TradingSystemsModel?
                .ShowTradingSystemEventsCommand.CanExecute(SelectedItem.ChartObject.Adapter) ?? false;
        }

        /// <summary>
        /// DefaultChart's model wins whenever it is not null, even when a row from another chart is
        /// selected.
        /// </summary>
        private ITradingSystemsViewModel ModelForAdd => DefaultChart?.TradingSystemsModel ?? TradingSystemsModel;
        
        private bool CanAddCommand()
        {
            return ModelForAdd?.AddTradingSystemCommand.CanExecute() ?? false;
        }
        
        private void OnAddCommand()
        {
            ModelForAdd.Do(e =>
            {
                e.AddTradingSystemCommand.Execute();
                RefreshItems();
            });
        }
        
        private void OnDeleteCommand()
        {
            TradingSystemsModel.Do(e =>
            {
                e.DeleteTradingSystemCommand.Execute(SelectedItem.ChartObject.Adapter);
                RefreshItems();
            });
        }

        private void OnPropertiesCommand()
        {
            TradingSystemsModel.Do(e =>
            {
                e.EditTradingSystemPropertiesCommand.Execute(SelectedItem.ChartObject);
                RefreshItems();
            });
        }

        private void OnShowEventsCommand()
        {
            // Unlike the other actions, showing events is not followed by a list refresh.
            TradingSystemsModel?.ShowTradingSystemEventsCommand.Execute(SelectedItem.ChartObject.Adapter);
        }

        protected override void RefreshItems()
        {
            // Detaching before the refill and attaching after it leaves exactly one handler on
            // each current row and none on rows that were removed.
            Items.ForEach(e => e.PropertyChanged -= ItemPropertyChanged);
            base.RefreshItems();
            Items.ForEach(e => e.PropertyChanged += ItemPropertyChanged);
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsItemStarted changes matter here; the caption is recomputed from the selected
            // row, whichever row raised the event.
            if (e.PropertyName == AttachedTradingSystemDataRow.IsItemStartedPropertyName)
            {
                OnItemStartedChanged();
            }
        }

        private void OnItemStartedChanged()
        {
            // Example: if the selected system is auto-trading, the
            // "AttachedTradingSystemsView_Stop" text is used; if it is not trading, or nothing is
            // selected, the Start text is used.
            StartTradingSystemEventsCommandText = GetString(IsSelectedItemStarted
                ? "AttachedTradingSystemsView_Stop"
                : "AttachedTradingSystemsView_Start");
            
            PropertiesCommand.RaiseCanExecuteChanged();
        }
        
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            // Caption and properties state follow the new selection. StartStopCommand is raised
            // here because the base class only refreshes the four shared commands.
            OnItemStartedChanged();
            StartStopCommand.RaiseCanExecuteChanged();
        }
    }
}
