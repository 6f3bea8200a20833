/*
 * Manages the chart's indicators. Add commands open a selection dialog and then a properties
 * dialog. When that dialog is submitted, the runner creates an adapter, which is placed on the
 * chart as an IndicatorObject plus a companion IndicatorBalloonObject in the same frame. Overlay
 * indicators reuse the bars frame, while the others each get a new indicator frame. Edits pass new
 * settings through the runner and refresh both objects. Removal clears the chart objects, the
 * indicator's own frame and any alert signal sources that point at the indicator, then drops the
 * indicator from the runner and notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Dialogs.Algorithms;
using SolnoTix.UI.ViewModels.Indicators;
using SolnoTix.UI.ViewModels.Indicators.Properties;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public class IndicatorsViewModel : AlgorithmViewModelBase<IIndicatorAdapter>, IIndicatorsViewModel
    {
        /// <summary>
        /// Fallback localization key for the delete prompt, used whenever GetDeleteConfirmationKey
        /// returns null.
        /// </summary>
        private const string DeleteConfirmationKey = "Indicators_DeleteConfirmation";
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Lets a caller choose a localization key for each indicator's delete prompt. The default
        /// returns null, so DeleteConfirmationKey is used.
        /// </summary>
        public Func<IIndicatorAdapter, string> GetDeleteConfirmationKey { get; set; } = p => null;

        protected IIndicatorRunner IndicatorRunner { get; }
        protected IInstrumentChartViewModel ParentModel { get; }

        /// <summary>
        /// Both collections are read from the parent chart on every access rather than cached, so
        /// they always reflect the chart's current state.
        /// </summary>
        private IFrameCollection Frames => ParentModel.Frames;
        private IChartObjectCollection Objects => ParentModel.Objects;

        public IDelegateCommand AddIndicatorCommand { get; }
        public IDelegateCommand<IIndicatorAdapter> AddSelectedIndicatorCommand { get; private set; }
        public IDelegateCommand<IndicatorObject> EditIndicatorPropertiesCommand { get; }
        public IDelegateCommand<IIndicatorAdapter> DeleteIndicatorCommand { get; }
        public IDelegateCommand DeleteAllIndicatorsCommand { get; }
        public IDelegateCommand<IIndicatorAdapter> DeleteIndicatorFrameCommand { get; private set; }
        public IDelegateCommand AttachedIndicatorsCommand { get; }

        public IndicatorsViewModel(IInteractionService interactionService, ILocalizationRegistry localizationRegistry,
            IInstrumentChartViewModel parentModel, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator, interactionService, parentModel.IndicatorRunner, parentModel)
        {
            IndicatorRunner = parentModel.IndicatorRunner;
            ParentModel = parentModel;
            _eventAggregator = eventAggregator;

            AddIndicatorCommand = new DelegateCommandEx(OnAddIndicatorExecuted);
            AddSelectedIndicatorCommand = new DelegateCommandEx<IIndicatorAdapter>(OnAddSelectedIndicatorExecuted);
            EditIndicatorPropertiesCommand = new DelegateCommandEx<IndicatorObject>(OnEditIndicatorPropertiesExecuted);
            DeleteIndicatorCommand = new DelegateCommandEx<IIndicatorAdapter>(OnDeleteIndicatorExecuted);
            DeleteAllIndicatorsCommand = new DelegateCommandEx(OnDeleteAllIndicatorsCommand);
            DeleteIndicatorFrameCommand = new DelegateCommandEx<IIndicatorAdapter>(OnDeleteIndicatorFrameCommand);
            AttachedIndicatorsCommand = new DelegateCommandEx(OnAttachedIndicatorsExecuted);
        }

        /// <summary>
        /// Asks the runner for a replacement adapter built from the new settings for the same Id.
        /// If the runner throws, the warning is logged and the method returns, so the balloon and
        /// listeners keep the old adapter.
        /// </summary>
        public void UpdateIndicator(AlgorithmObject<IIndicatorAdapter> indicatorObject,
            IDictionary<string, object> settings)
        {
            try
            {
                indicatorObject.Adapter = IndicatorRunner.Update(indicatorObject.Adapter.Id, settings);
            }
            catch (Exception e)
            {
                Logger.Warning(e);
                return;
            }
            // Matching by reference finds the balloon that was created alongside this exact
            // object, keeping its adapter in step with its parent.
            Objects.Find<IndicatorBalloonObject>(p => ReferenceEquals(p.Parent, indicatorObject)).Adapter = indicatorObject.Adapter;
            OnAlgorithmChanged(indicatorObject.Adapter, EntityAction.Changed);
        }

        /// <summary>
        /// Nothing is created here. The properties dialog opens with no templates, and the
        /// indicator only comes into being in OnIndicatorPropertiesSubmit once the dialog is
        /// submitted.
        /// </summary>
        public void AddIndicator(IIndicatorAdapter obj)
        {
            ShowIndicatorProperties(obj, OnIndicatorPropertiesSubmit, null, null);
        }

        protected virtual void OnIndicatorAdded(IIndicatorAdapter adapter)
        {
            OnAlgorithmChanged(adapter, EntityAction.Added);
        }

        private void OnAttachedIndicatorsExecuted()
        {
            // The dialog receives a delegate rather than a list, so its rows are rebuilt from the
            // chart's current objects each time it calls the delegate.
            var model = new AttachedIndicatorsViewModel(GetAttachedIndicatorsObjects, LocalizationRegistry, _eventAggregator)
            {
                DefaultChart = ParentModel
            };
            InteractionService.ShowDialog<AttachedIndicatorsView>(model);
        }

        /// <summary>
        /// Each IndicatorObject on the chart becomes one row bound to the parent's indicators
        /// model.
        /// </summary>
        private IEnumerable<AttachedIndicatorDataRow> GetAttachedIndicatorsObjects()
        {
            return Objects.ListAll<IndicatorObject>()
                .Select(indicator => new AttachedIndicatorDataRow(ParentModel.IndicatorsModel, indicator));
        }

        private void OnDeleteAllIndicatorsCommand()
        {
            // The indicators are copied into an array because RemoveAlgorithm removes them from
            // the runner during the loop. When there are none, the method returns before any
            // prompt is shown.
            var indicators = IndicatorRunner.GetAllIndicators().ToArray();
            if (indicators.IsEmpty())
            {
                return;
            }
            if (InteractionService.ShowConfirmationBoxForKey("InstrementChart_DeleteAllIndicators_Confirmation"))
            {
                indicators.Foreach(RemoveAlgorithm);
            }
        }

        /// <summary>
        /// Deleting an indicator's frame is done by removing the indicator itself.
        /// RemoveChartObjects then drops that frame together with every object drawn in it.
        /// </summary>
        private void OnDeleteIndicatorFrameCommand(IIndicatorAdapter adapter)
        {
            if (InteractionService.ShowConfirmationBoxForKey("InstrumentChart_DeleteFarameConfirmation"))
            {
                RemoveAlgorithm(adapter);
            }
        }

        private void OnDeleteIndicatorExecuted(IIndicatorAdapter adapter)
        {
            var key = GetDeleteConfirmationKey.Invoke(adapter) ?? DeleteConfirmationKey;
            // The text for the chosen key is formatted with the indicator's name before being
            // shown in the confirmation box.
            var message = GetString(key, adapter.Name);
            if (InteractionService.ShowConfirmationBoxForText(message))
            {
                RemoveAlgorithm(adapter);
            }

        }

        private void OnAddIndicatorExecuted()
        {
            // The selection dialog's submit goes to AddIndicator, which chains into the properties
            // dialog.
            InteractionService.ShowDialog<SelectItemView, AddIndicatorViewModel>(model=>model.SubmitAction = AddIndicator);
        }

        private void OnAddSelectedIndicatorExecuted(IIndicatorAdapter indicator)
        {
            AddIndicator(indicator);
        }

        /// <summary>
        /// A new Guid gives each added indicator its own identity, even when the same type is added
        /// twice. The frame is chosen before the object is built. Any exception is logged as a
        /// warning and the add stops there, so OnIndicatorAdded fires only after both objects have
        /// been added.
        /// </summary>
        protected virtual void OnIndicatorPropertiesSubmit(IDictionary<string, object> settings, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines, IAlgorithmAdapter obj)
        {
            try
            {
                var adapter = IndicatorRunner.Add(Guid.NewGuid(), obj.TypeName, settings);
                var indicatorObject = new IndicatorObject
                {
                    Adapter = adapter,
                    FrameId = FindOrCreateFrame(adapter),
                    OutputTemplates = namedLines,
                    LevelLineTemplates = valuedLines
                };
                Objects.Add(indicatorObject);
                var balloonIndicator = new IndicatorBalloonObject
                {
                    Parent = indicatorObject,
                    FrameId = indicatorObject.FrameId,
                    Adapter = adapter
                };
                Objects.Add(balloonIndicator);
                OnIndicatorAdded(adapter);
            }
            catch (Exception e)
            {
                Logger.Warning(e);
                return;
            }
        }

        private void OnEditIndicatorPropertiesExecuted(IndicatorObject indicatorObject)
        {
            // The closure captures indicatorObject so the submitted values update that same
            // object, and the adapter argument passed back by the dialog is not used. The current
            // templates are handed in so the dialog starts from the existing line settings.
            ShowIndicatorProperties(indicatorObject.Adapter, delegate (IDictionary<string, object> settings, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines, IIndicatorAdapter adapter)
            {

                UpdateIndicatorObject(indicatorObject, settings, namedLines, valuedLines);
            }, indicatorObject.OutputTemplates, indicatorObject.LevelLineTemplates);
        }

        /// <summary>
        /// The templates are assigned before UpdateIndicator runs, so they stay changed even if the
        /// runner rejects the new settings.
        /// </summary>
        private void UpdateIndicatorObject(AlgorithmObject<IIndicatorAdapter> indicatorObject, IDictionary<string, object> settings,
            NamedLineTemplate[] lines, ValuedLineTemplate[] levelLines)
        {
            indicatorObject.OutputTemplates = lines;
            indicatorObject.LevelLineTemplates = levelLines;
            UpdateIndicator(indicatorObject, settings);
        }

        private void ShowIndicatorProperties(
            IIndicatorAdapter adapter, 
            Action<IDictionary<string, object>, NamedLineTemplate[], ValuedLineTemplate[], IIndicatorAdapter> onSubmit,
            NamedLineTemplate[] namedLines, 
            ValuedLineTemplate[] valuedLines)
        {
            InteractionService.ShowDialog<IndicatorPropertiesView, IndicatorPropertiesViewModel>(
                model => model.Initialize(adapter, onSubmit, namedLines, valuedLines));
        }

        /// <summary>
        /// Overlay indicators draw on the bars frame, and First throws if the chart has no bars
        /// frame. Every other indicator gets a brand-new indicator frame, so no two of them share
        /// one.
        /// </summary>
        private Guid FindOrCreateFrame(IIndicatorAdapter adapter)
        {
            if (adapter.IsOverlay)
            {
                return Frames.First(p => p.Type == FrameType.Bars).Id;
            }
            return Frames.Add(FrameType.Indicator).Id;
        }

        /// <summary>
        /// Alerts whose signal source carries this indicator's Id have that source set to null, so
        /// they no longer refer to the removed indicator.
        /// </summary>
        private void UpdateSignalSources(IIndicatorAdapter adapter)
        {
            Objects.ListAll<IChartObject>().OfType<IAlertHolder>()
                .Where(p => p.Alert.SignalSource?.IndicatorId == adapter.Id)
                .ForEach(p => p.Alert.SignalSource = null);
        }

        /// <summary>
        /// Chart objects and alert sources are detached before the runner removes the adapter, and
        /// listeners are notified last.
        /// </summary>
        protected override void RemoveAlgorithm(IIndicatorAdapter adapter)
        {
            RemoveChartObjects(adapter);
            UpdateSignalSources(adapter);
            IndicatorRunner.Remove(adapter);
            OnAlgorithmChanged(adapter, EntityAction.Removed);
        }

        private void RemoveChartObjects(IIndicatorAdapter adapter)
        {
            // The lookup is by adapter reference. If no matching object is on the chart, nothing
            // on the chart is touched.
            var chartObject = Objects.Find<IndicatorObject>(p => p.Adapter == adapter);
            if (chartObject == null)
            {
                return;
            }
            Objects.Remove(chartObject);
            // Overlays share the bars frame with the price series, so that frame is left in place.
            if (chartObject.Adapter.IsOverlay)
            {
                return;
            }
            // The Bars check also ensures the main frame is never removed, even if this object's
            // FrameId points at it.
            var frame = Frames.FirstOrDefault(p => p.Id == chartObject.FrameId && p.Type != FrameType.Bars);
            if (frame == null)
            {
                return;
            }
            Frames.Remove(frame);
            // Removing every object with the frame's Id also clears the balloon and anything else
            // drawn in that frame.
            Objects.Remove(p => p.FrameId == frame.Id);
        }
    }
}
