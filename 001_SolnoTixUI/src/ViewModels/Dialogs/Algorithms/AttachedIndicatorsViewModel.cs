/*
 * Dialog that lists the indicators attached to a chart. Each command forwards to the indicators
 * model of the selected row, handing it the row's chart object or that object's Adapter, and then
 * refreshes the list so the rows match the chart. Adding prefers DefaultChart's model, so it can
 * work with nothing selected; DeleteAll uses the first row's model.
 */
using System.Linq;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using Prism.Events;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.Helpers;
using IxneDor.Monads;

namespace SolnoTix.UI.ViewModels.Dialogs.Algorithms
{
    public class AttachedIndicatorsViewModel : AttachedAlgorithmViewModel<AttachedIndicatorDataRow>
    {
        protected override string KeyTitle { get; } = "AttachedIndicators_Title";

        private IIndicatorsViewModel IndicatorsModel => SelectedItem?.Model;
        
        public IDelegateCommand DeleteAllCommand { get; }

        public override ViewType ViewType => DialogViews.AttachedIndicators;

        public AttachedIndicatorsViewModel
        (
            ObjectSource<AttachedIndicatorDataRow> objectSource,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator
        )
            : base(objectSource, localizationRegistry, eventAggregator)
        {
            AddCommand = new DelegateCommandEx(OnAddCommand, CanAddCommand);
            DeleteCommand = new DelegateCommandEx(OnDeleteCommand, CanDeleteCommand);
            DeleteAllCommand = new DelegateCommandEx(OnDeleteAllCommand);
            PropertiesCommand = new DelegateCommandEx(OnPropertiesCommand, CanPropertiesCommand);
        }

        private bool CanDeleteCommand()
        {
            // IndicatorsModel is non-null only when a row is selected, so SelectedItem is set
            // whenever the right-hand side runs; with no selection the result is false.
            return IndicatorsModel?.DeleteIndicatorCommand.CanExecute(SelectedItem.ChartObject.Adapter) ?? false;
        }

        private bool CanPropertiesCommand()
        {
            var indicatorsModel = IndicatorsModel;
            if (indicatorsModel == null) return false;
            // Properties receive the chart object itself, while delete passes its Adapter.
            return indicatorsModel.EditIndicatorPropertiesCommand.CanExecute(SelectedItem.ChartObject);
        }
        
        /// <summary>
        /// Example: with DefaultChart set and nothing selected, additions still go to that chart's
        /// indicators model. With neither set, CanAddCommand returns false.
        /// </summary>
        private IIndicatorsViewModel ModelForAdd => DefaultChart?.IndicatorsModel ?? IndicatorsModel;
        
        private bool CanAddCommand()
        {
            return ModelForAdd?.AddIndicatorCommand.CanExecute() ?? false;
        }

        private void OnAddCommand()
        {
            ModelForAdd.Do(e =>
            {
                e.AddIndicatorCommand.Execute();
                RefreshItems();
            });            
        }

        private void OnDeleteCommand()
        {
            IndicatorsModel.Do(e =>
            {
                e.DeleteIndicatorCommand.Execute(SelectedItem.ChartObject.Adapter);
                RefreshItems();
            });            
        }

        private void OnDeleteAllCommand()
        {
            // Takes the model from the first row; an empty list makes this a no-op.
            var item = Items.FirstOrDefault();
            if (item == null) return;

            item.Model.DeleteAllIndicatorsCommand.Execute();
            RefreshItems();
        }

        private void OnPropertiesCommand()
        {
            IndicatorsModel.Do(e =>
            {
                e.EditIndicatorPropertiesCommand.Execute(SelectedItem.ChartObject);
                RefreshItems();
            });
        }
    }
}
