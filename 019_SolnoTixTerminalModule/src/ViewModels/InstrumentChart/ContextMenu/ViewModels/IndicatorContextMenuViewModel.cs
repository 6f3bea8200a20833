/*
 * Context menu for an indicator on the chart, offering edit and delete. On each context change it
 * resolves the indicator behind the clicked object and stores it in _indicatorObject for both
 * commands to use. The clicked object is either the IndicatorObject itself or an
 * IndicatorBalloonObject, for which the indicator sharing its Adapter is used. Both commands pass
 * through to ChartModel.IndicatorsModel, and their can-execute state is re-raised after each
 * resolution.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class IndicatorContextMenuViewModel : ContextMenuViewModel
    {
        /// <summary>
        /// Null when nothing could be resolved for the clicked object, and again after Clear.
        /// </summary>
        private IndicatorObject _indicatorObject;

        public IDelegateCommand EditIndicatorPropertiesCommand { get; private set; }

        public IDelegateCommand DeleteIndicatorCommand { get; private set; }

        public IndicatorContextMenuViewModel()
        {
            EditIndicatorPropertiesCommand = new DelegateCommandEx(OnEditIndicatorProperties, CanEditIndicatorProperties);
            DeleteIndicatorCommand = new DelegateCommandEx(OnDeleteIndicator, CanDeleteIndicator);
        }

        private bool CanDeleteIndicator()
        {
            // _indicatorObject is null when no indicator could be resolved for the clicked object,
            // so deletion is unavailable in that case.
            return _indicatorObject != null && ChartModel.IndicatorsModel.DeleteIndicatorCommand.CanExecute(_indicatorObject.Adapter);
        }

        private void OnDeleteIndicator()
        {
            ChartModel.IndicatorsModel.DeleteIndicatorCommand.Execute(_indicatorObject.Adapter);
        }

        private bool CanEditIndicatorProperties()
        {
            return ChartModel.IndicatorsModel.EditIndicatorPropertiesCommand.CanExecute(_indicatorObject);
        }

        private void OnEditIndicatorProperties()
        {
            ChartModel.IndicatorsModel.EditIndicatorPropertiesCommand.Execute(_indicatorObject);
        }

        public override void Clear()
        {
            _indicatorObject = null;

            base.Clear();
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();

            // Resolution must come before the re-raise calls so that both can-execute checks see
            // the new indicator.
            _indicatorObject = GetIndicatorObject(Context.AssociatedObject, ChartModel);

            EditIndicatorPropertiesCommand.RaiseCanExecuteChanged();
            DeleteIndicatorCommand.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Any other object type yields null; for a balloon, the result is the chart's indicator
        /// whose Adapter compares equal to the balloon's Adapter under ==.
        /// </summary>
        private static IndicatorObject GetIndicatorObject(object clickedObject, IInstrumentChartViewModel model)
        {
            var io = clickedObject as IndicatorObject;
            if (io != null) return io;
            var alert = clickedObject as SolnoTix.Charts.ChartObjects.Implementations.Trading.IndicatorBalloonObject;
            if (alert == null) return null;
            return model.Objects.Find<IndicatorObject>(p => p.Adapter == alert.Adapter);
        }
    }
}
