/*
 * Lets a user add, edit, delete and inspect trading systems on an instrument chart, turning
 * adapters managed by the parent's trading-system runner into chart objects placed in frames. The
 * commands built in the constructor open dialogs. Submitting the properties dialog either creates
 * a system through the runner (OnPropertiesSubmit) or updates an existing one
 * (UpdateTradingSystemObjects). Both paths then set alerts, bring the chart objects in line and
 * raise OnAlgorithmChanged. Each TradingSystemObject is paired with a balloon object whose Parent
 * points back to it. Removal deletes both, together with the non-bars frame and trend frame they
 * used and every object in those frames.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Helpers;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Indicators;
using SolnoTix.UI.ViewModels.Indicators.Properties;
using SolnoTix.UI.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public abstract class TradingSystemsViewModelBase : AlgorithmViewModelBase<ITradingSystemAdapter>, ITradingSystemsViewModel
    {
        /// <summary>
        /// Resource key for the delete confirmation text; OnDeleteExecuted passes the adapter's
        /// name as its argument.
        /// </summary>
        internal const string DeleteConfirmationKey = "TradingSystems_DeleteConfirmation";
        /// <summary>
        /// Applied to the events dialog in InitializeEventsModel, together with
        /// DefaultEventsModelWidth.
        /// </summary>
        internal const int DefaultEventsModelHeight = 500;
        internal const int DefaultEventsModelWidth = 550;

        #region Fields

        /// <summary>
        /// The last events dialog model opened, kept so that OnAlgorithmsCalculated can forward to
        /// it; it stays null until the first events dialog is shown.
        /// </summary>
        private TradingSystemEventsViewModel _eventsViewModel;
        private readonly ITradingSystemRunner _tradingSystemRunner;

        #endregion

        protected TradingSystemsViewModelBase(IInteractionService interactionService,
            IInstrumentChartViewModel parentModel,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator, interactionService, parentModel.TradingSystemRunner, parentModel)
        {
            // This is the same runner instance passed to the base constructor; every add, update,
            // remove and alert call goes through it.
            _tradingSystemRunner = parentModel.TradingSystemRunner;
            ParentModel = parentModel;

            // Add and attached commands depend only on algorithm visibility on the chart. The
            // adapter commands also need a non-null argument, and editing is blocked while
            // auto-trading is on.
            AddTradingSystemCommand = new DelegateCommandEx(OnAddExecuted,
                CanUseTradingSystems);

            AddSelectedIndicatorCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnAddSelectedIndicatorCommand,
                CanManageTradingSystem);

            EditTradingSystemPropertiesCommand = new DelegateCommandEx<ITradingSystemObject>(OnEditTradingSystemPropertiesExecuted,
                CanEditProperties);

            DeleteTradingSystemCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnDeleteExecuted,
                CanManageTradingSystem);

            AttachedTradingSystemsCommand = new DelegateCommandEx(OnAttachedExecuted,
                CanUseTradingSystems);

            ShowTradingSystemEventsCommand = new DelegateCommandEx<ITradingSystemAdapter>(OnShowTradingSystemEventsCommand,
                CanManageTradingSystem);
        }

        protected abstract void OnAttachedExecuted();

        #region ITradingSystemsViewModel implementation

        public IDelegateCommand AddTradingSystemCommand { get; private set; }

        public IDelegateCommand<ITradingSystemAdapter> AddSelectedIndicatorCommand { get; private set; }

        public virtual void AddSystem(ITradingSystemAdapter adapter)
        {
            // Must be set here in order to take part in saved profile.
            adapter.Amount = ParentModel.Market.AmountDefaultValue;

            // The adapter here serves as a template: on submit, OnPropertiesSubmit asks the runner
            // for a new instance built from it.
            ShowProperties(adapter, OnPropertiesSubmit);
        }

        public IDelegateCommand AttachedTradingSystemsCommand { get; private set; }

        public IDelegateCommand<ITradingSystemObject> EditTradingSystemPropertiesCommand { get; private set; }

        public IDelegateCommand<ITradingSystemAdapter> DeleteTradingSystemCommand { get; private set; }

        public IDelegateCommand<ITradingSystemAdapter> ShowTradingSystemEventsCommand { get; private set; }
 
        /// <summary>
        /// The protected setter is left for derived classes, because this constructor never creates
        /// the command.
        /// </summary>
        public IDelegateCommand<ITradingSystemAdapter> StartStopTradingSystemCommand { get; protected set; }

        public void OnAlgorithmsCalculated()
        {
            if (_eventsViewModel != null)
            {
                _eventsViewModel.OnAlgorithmsCalculated();
            }
        }

        #endregion

        protected IInstrumentChartViewModel ParentModel { get; private set; }

        private IFrameCollection Frames
        {
            get { return ParentModel.Frames; }
        }

        protected IChartObjectCollection Objects
        {
            get { return ParentModel.Objects; }
        }

        #region Event handlers

        protected virtual void OnAddExecuted()
        {
            // The selection dialog hands the chosen adapter to AddSystem, which then opens the
            // properties dialog.
            InteractionService.ShowDialog<SelectItemView, AddTradingSystemViewModel>(model =>
            { model.SubmitAction = AddSystem; });
        }

        private void OnAddSelectedIndicatorCommand(ITradingSystemAdapter adapter)
        {
            AddSystem(adapter);
        }

        private void OnShowTradingSystemEventsCommand(ITradingSystemAdapter adapter)
        {
            // The command's CanExecute already rejects null, but Execute can still be invoked
            // directly.
            if (adapter == null)
            {
                return;
            }

            InteractionService.ShowDialog<TradingSystemEventsView, TradingSystemEventsViewModel>(model =>
            { InitializeEventsModel(model, adapter); });
        }

        private void OnEditTradingSystemPropertiesExecuted(ITradingSystemObject tradingSystemObject)
        {
            // The object's current templates are passed so the dialog starts from them, and
            // submitting routes to UpdateTradingSystemObjects instead of creating a new system.
            ShowProperties(tradingSystemObject.Adapter,
                parts => UpdateTradingSystemObjects(parts),
                tradingSystemObject.OutputTemplates, tradingSystemObject.LevelLineTemplates);
        }
        private void OnDeleteExecuted(ITradingSystemAdapter adapter)
        {
            // The system is removed only when the user confirms the dialog.
            if (InteractionService.ShowConfirmationBoxForKey(DeleteConfirmationKey, adapter.Name))
            {
                RemoveAlgorithm(adapter);
            }
        }

        #endregion

        #region Private methodsd

        private static bool CanEditProperties(ITradingSystemObject tradingSystemObject)
        {
            // Properties stay locked while the system trades automatically.
            return !tradingSystemObject.Adapter.AutoTradeEnabled;
        }

        private bool CanManageTradingSystem(ITradingSystemAdapter adapter)
        {
            return adapter != null && ParentModel.IsAlorithmVisible;
        }

        private bool CanUseTradingSystems()
        {
            return ParentModel.IsAlorithmVisible;
        }

        private void OnPropertiesSubmit(TradingSystemParts parts)
        {
            ITradingSystemAdapter source = parts.Adapter;
            // A fresh Guid means every submit creates a separate system, even when two submits
            // come from the same template adapter.
            ITradingSystemAdapter newSystem = _tradingSystemRunner.Add(Guid.NewGuid(),
                source.TypeName, parts.Propeties);

            // The change notification is raised with the new instance
            // returned by the runner.
            OnAlgorithmChanged(newSystem, EntityAction.Added);

            // For proper preservation within the profile an amount must be copied from the source to the actual instance.
            newSystem.Amount = source.Amount;

            // Alerts are keyed by the new instance's id, not the template's.
            _tradingSystemRunner.SetAlerts(newSystem.Id, parts.Alerts);

            // A single trend frame is created up front and shared by the objects of all output
            // groups. It is created only when the source defines trends; otherwise TrendFrameId
            // stays null.
            Guid? trendFrameId = source.Trends.IsNotEmpty() ? CreateFrame(FrameType.Trend) : (Guid?)null;

            // Note: When FrameId is set, the object is added to the existing frame rather
            // than to creating a new one!
            foreach (string groupName in IndicatorAdapterHelper.GetOutputGroups(source))
            {
                // One chart object is created per output group. For example, groups "" and "A" on
                // a non-overlay system yield two new indicator frames, because no object exists
                // yet for "A" to reuse.
                AddTradingSystemObject(groupName, parts.NamedLines, parts.ValueLines, newSystem, trendFrameId);
            }
        }

        protected virtual void InitializeEventsModel(TradingSystemEventsViewModel model, ITradingSystemAdapter adapter)
        {
            // Stored before Initialize so that later recalculation notifications reach this
            // dialog.
            _eventsViewModel = model;
            model.Initialize(adapter, ParentModel);
            model.DialogHeight = DefaultEventsModelHeight;
            model.DialogWidth = DefaultEventsModelWidth;
        }

        private void ShowProperties(ITradingSystemAdapter adapter,
            SubmitTradingSystemDelegate onSubmit,
            NamedLineTemplate[] namedLines = null, ValuedLineTemplate[] valuedLines = null)
        {
            InteractionService.ShowDialog<TradingSystemPropertiesView, TradingSystemPropertiesViewModel>
                (viewModel =>
                 {
                     // The overridable hook runs before Initialize, so derived classes can prepare
                     // the model (such as MinAmount) first.
                     InitializePropertyModel(viewModel, adapter);
                     viewModel.Initialize(adapter, onSubmit, namedLines, valuedLines);
                 });
        }

        protected virtual void InitializePropertyModel(TradingSystemPropertiesViewModel viewModel, ITradingSystemAdapter adapter)
        {
            // When the market gives no web minimum size, the default amount is used as the
            // minimum.
            viewModel.MinAmount = ParentModel.Market.WebMinSize ?? ParentModel.Market.AmountDefaultValue;
        }

        private void AddTradingSystemObject(string outputGroup,
            NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines,
            ITradingSystemAdapter adapter, Guid? trendFrameId)
        {
            // The balloon reuses this object's frame and links to it through Parent, which is how
            // UpdateTradingSystemObjects finds it later.
            TradingSystemObject tradingSystemObject = new TradingSystemObject
            {
                Adapter = adapter,
                OutputGroup = outputGroup,
                FrameId = FindOrCreateFrame(outputGroup, adapter),
                OutputTemplates = namedLines,
                LevelLineTemplates = valuedLines,
                TrendFrameId = trendFrameId
            };

            Objects.Add(tradingSystemObject);

            // Create also balloon.
            Objects.Add(new TradingSystemBalloonObject
            {
                Adapter = adapter,
                FrameId = tradingSystemObject.FrameId,
                Parent = tradingSystemObject,
            });
        }

        private void UpdateTradingSystemObjects(TradingSystemParts parts)
        {
            ITradingSystemAdapter adapter = parts.Adapter;
            // The runner returns a new instance, while the chart objects still reference the old
            // adapter; they are therefore matched against the old reference below and repointed.
            ITradingSystemAdapter newSystem = _tradingSystemRunner.Update(adapter.Id, parts.Propeties);

            // For proper preservation within the profile an amount must be copied from the source to the actual instance.
            newSystem.Amount = adapter.Amount;

            _tradingSystemRunner.SetAlerts(newSystem.Id, parts.Alerts);

            // The search uses reference equality with the old adapter, so it must run before any
            // object is repointed.
            TradingSystemObject[] tradingSystemObjects = Objects.FindAll<TradingSystemObject>
                (p => p.Adapter == adapter);
            for (int i = 0; i < tradingSystemObjects.Length; i++)
            {
                TradingSystemObject tradingSystemObject = tradingSystemObjects[i];
                tradingSystemObject.Adapter = newSystem;

                tradingSystemObject.OutputTemplates = parts.NamedLines;
                tradingSystemObject.LevelLineTemplates = parts.ValueLines;

                // Each balloon follows its parent object to the new adapter.
                TradingSystemBalloonObject balloonObject =
                    Objects.Find<TradingSystemBalloonObject>(p => p.Parent == tradingSystemObject);
                if (balloonObject != null)
                {
                    balloonObject.Adapter = tradingSystemObject.Adapter;
                }
            }

            // The notification is raised only after every chart object refers to the new instance.
            OnAlgorithmChanged(newSystem, EntityAction.Changed);
        }

        /// <summary>
        /// When system defines a group name the corresponding frame is returned, otherwise the main frame is returned. If that frame is missing, then the proper frame is first created.
        /// </summary>
        private Guid FindOrCreateFrame(string groupName, ITradingSystemAdapter adapter)
        {
            // Without a group, an overlay system draws on the first bars frame, and First throws
            // if there is none. A non-overlay system gets its own new indicator frame each time.
            if (string.IsNullOrEmpty(groupName))
            {
                if (adapter.IsOverlay)
                {
                    return Frames.First(p => p.Type == FrameType.Bars).Id;
                }

                return CreateFrame(FrameType.Indicator);
            }

            // A named group reuses the frame of an existing object with the same group and
            // adapter, so outputs of one group share a frame.
            TradingSystemObject chartObject = Objects.Find<TradingSystemObject>(p =>
                p.OutputGroup == groupName && p.Adapter == adapter);
            if (chartObject != null)
            {
                return chartObject.FrameId;
            }

            return CreateFrame(FrameType.Indicator);
        }

        private Guid CreateFrame(FrameType type)
        {
            // Frames.Add creates the frame; only its id is kept by callers.
            return Frames.Add(type).Id;
        }

        protected override void RemoveAlgorithm(ITradingSystemAdapter adapter)
        {
            // Chart objects go first, before the runner drops the adapter and the Removed
            // notification is raised.
            RemoveChartObjects(adapter);

            _tradingSystemRunner.Remove(adapter);
            OnAlgorithmChanged(adapter, EntityAction.Removed);
        }

        private void RemoveChartObjects(ITradingSystemAdapter adapter)
        {
            // Frames are gathered during the loop and removed together in one call after it.
            List<IFrame> framesToRemove = new List<IFrame>();
            foreach (TradingSystemObject tradingSystemObject in
                Objects.FindAll<TradingSystemObject>(p => p.Adapter == adapter))
            {
                Objects.Remove(tradingSystemObject);

                // Remove trading system frame if it is the last object.
                foreach (IFrame frame in GetFramesToRemove(tradingSystemObject))
                {
                    framesToRemove.Add(frame);
                    // Every object in the frame is removed, including balloons and objects from
                    // other sources.
                    Objects.Remove(p => p.FrameId == frame.Id);
                }
            }
            Frames.Remove(framesToRemove);
        }

        private IEnumerable<IFrame> GetFramesToRemove(TradingSystemObject chartObject)
        {
            // The bars frame is excluded, so the main price frame is never removed.
            IFrame frame = Frames.FirstOrDefault(p =>
                p.Id == chartObject.FrameId && p.Type != FrameType.Bars);
            if (frame != null)
            {
                yield return frame;
            }

            // When TrendFrameId is null, no frame id compares equal to it, so nothing is yielded.
            frame = Frames.FirstOrDefault(p => p.Id == chartObject.TrendFrameId);
            if (frame != null)
            {
                yield return frame;
            }
        }

        #endregion
    }
}
