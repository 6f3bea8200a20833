/*
 * Tracks which chart template a chart uses and applies it to the chart. Selecting a key loads that
 * template from the template service and makes it the effective template. It then rebuilds the
 * parent chart's indicators, trading systems, frames and their chart objects from it. A save flag
 * marks when the effective template holds content not stored under the current key, and
 * CustomTemplate exposes the template only while that flag is set. Event-aggregator subscriptions
 * keep the key, the list and the loaded template in step with renames and edits made elsewhere.
 * Initialize must supply the parent chart before any key is set, because loading and the change
 * checks dereference it.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class TemplatesViewModel : ViewModelBase, ITemplatesViewModel
    {
        private IInstrumentChartViewModel _parentModel;
        private IDockingService _dockingService;
        private IInteractionService _interactionService;
        private IChartTemplateService _chartTemplateService;
        private IEventAggregator _eventAggregator;
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// Fallback used whenever EffectiveTemplate is assigned null, so after construction the
        /// effective template field is never null.
        /// </summary>
        private readonly ChartTemplate _defaultTemplate = new ChartTemplate();

        /// <summary>
        /// Set by dirty notifications, by an empty key, by a restored custom template or by the key
        /// vanishing from the list; cleared after loading by key or saving.
        /// </summary>
        private bool _isNeedToSave;
        private string _templateKey;
        private ChartTemplate _effectiveTemplate;

        public string DefaultTemplateName
        {
            get { return _chartTemplateService.DefaultTemplateKey; }
        }

        public string TemplateKey
        {
            get { return _templateKey; }
            set
            {
                // Empty or whitespace values skip both the equality check and the permission check
                // and are always applied; a non-empty value that equals the current key, or that
                // CanChangeTemplate rejects, leaves the key unchanged.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (_templateKey == value || !CanChangeTemplate())
                        return;
                }

                SetTemplateKeyImpl(value);
            }
        }

        public string TemplateName
        {
            get
            {
                // Falls back to the raw key when no listed template has it, for example after that
                // template was removed from the list.
                TemplateInfoView template = ChartTemplates.FirstOrDefault(x => x.Key == TemplateKey);
                return template != null ? template.Name : TemplateKey;
            }
        }

        private void SetTemplateKeyImpl(string value)
        {
            // OnTemplateNameChanged is passed as the change callback, and TemplateName is raised
            // afterwards because it is derived from the key.
            Set(ref _templateKey, value, OnTemplateNameChanged, "TemplateKey");
            OnPropertyChanged("TemplateName");
        }

        private bool CanChangeTemplate()
        {
            // A refusal from the parent chart shows a warning and blocks the change outright.
            if (!_parentModel.CanChangeTemplate())
            {
                _interactionService.ShowMessageBox(_localizationRegistry.GetString("ChartTemplates_ChangeTemplateWarning"), MessageBoxImage.Warning, MessageBoxButton.OK);
                return false;
            }
            else
            {
                // With no running indicator or trading-system algorithm the change is allowed at
                // once; otherwise it is allowed only if the user confirms.
                return (!_parentModel.IndicatorRunner.HasAlgorithm && !_parentModel.TradingSystemRunner.HasAlgorithm)
                    || _interactionService.ShowConfirmationBoxForKey("ChartTemplates_ChangeTemplateConfirmation");
            }
        }

        internal ChartTemplate CustomTemplate
        {
            // Returns null while the effective template matches what is stored under the key.
            get { return _isNeedToSave ? _effectiveTemplate : null; }
        }

        public ChartTemplate EffectiveTemplate
        {
            get { return _effectiveTemplate; }
            private set
            {
                // Unhooking the outgoing template first means only the current template's edits
                // set the save flag.
                _effectiveTemplate.Do(e => e.DirtyChanged -= OnEffectiveTemplateDirtyChanged);
                _effectiveTemplate = value ?? _defaultTemplate;
                _effectiveTemplate.Do(e => e.DirtyChanged += OnEffectiveTemplateDirtyChanged);
                OnPropertyChanged("EffectiveTemplate");
            }
        }

        private void OnEffectiveTemplateDirtyChanged(object sender, EventArgs e)
        {
            SetIsModified();
        }

        public ObservableCollectionEx<TemplateInfoView> ChartTemplates { get; }

        IEnumerable<ITemplateInfo> ITemplatesViewModel.ChartTemplates
        {
            // Explicit interface view that yields the wrapped info objects, enumerating
            // ChartTemplates afresh on each pass.
            get { foreach (TemplateInfoView template in ChartTemplates) yield return template.Info; }
        }

        public IDelegateCommand ManageTemplatesCommand { get; private set; }

        public IDelegateCommand<ITemplateInfo> ChangeTemplateCommand { get; private set; }

        public IDelegateCommand SaveTemplateAsCommand { get; private set; }

        public IDelegateCommand SaveTemplateCommand { get; set; }

        public TemplatesViewModel(IDockingService dockingService,
            IInteractionService interactionService,
            IChartTemplateService chartTemplateService,
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry)
        {
            if (dockingService == null)
                throw new ArgumentNullException("dockingService");
            if (interactionService == null)
                throw new ArgumentNullException("interactionService");
            if (chartTemplateService == null)
                throw new ArgumentNullException("chartTemplateService");

            _dockingService = dockingService;
            _interactionService = interactionService;
            _chartTemplateService = chartTemplateService;
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;

            ManageTemplatesCommand = new DelegateCommandEx(OnManageTemplatesExecuted);
            ChangeTemplateCommand = new DelegateCommandEx<ITemplateInfo>(OnChangeTemplateCommandExecuted);
            SaveTemplateAsCommand = new DelegateCommandEx(OnSaveTemplateAsExecuted, () => EffectiveTemplate != null);
            SaveTemplateCommand = new DelegateCommandEx(OnSaveTemplateExecuted, () => EffectiveTemplate != null);
            ChartTemplates = new ObservableCollectionEx<TemplateInfoView>(GetTemplates());
            AddChild(ChartTemplates);

            // Starts on the default template with no key, until RestoreState or a selection sets
            // one.
            EffectiveTemplate = _defaultTemplate;

            // Handlers run on the UI thread and are removed again in OnClose.
            _eventAggregator.GetEvent<ChartTemplateRenamedEvent>().Subscribe(OnChartTemplateRenamed,
                ThreadOption.UIThread);
            _eventAggregator.GetEvent<ChartTemplateChangedEvent>().Subscribe(OnChartTemplateChanged,
                ThreadOption.UIThread);
            _eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Subscribe(OnChartTemplateListChanged,
                ThreadOption.UIThread);
        }

        public void SetIsModified()
        {
            _isNeedToSave = true;
        }

        /// <summary>
        /// Precedence: a custom template wins and is kept as unsaved content without loading
        /// anything by key; a stored Default name on a forex JP chart maps to ForexJpTemplate;
        /// otherwise the stored name is used, or DefaultTemplateName when it is null.
        /// SetTemplateKeyImpl bypasses the confirmation prompts.
        /// </summary>
        public void RestoreState(string templateName, ChartTemplate customTemplate, bool isForexJp)
        {
            if (customTemplate != null)
            {
                EffectiveTemplate = customTemplate;
                _isNeedToSave = true;
            }
            else if (!string.IsNullOrEmpty(templateName) && templateName == ChartTemplateDefaultName.Default && isForexJp)
            {
                SetTemplateKeyImpl(ChartTemplateDefaultName.ForexJpTemplate);
            }
            else
            {
                SetTemplateKeyImpl(templateName ?? DefaultTemplateName);
            }
        }

        public void Initialize(IInstrumentChartViewModel model)
        {
            _parentModel = model;
        }

        public override void OnClose()
        {
            base.OnClose();
            _eventAggregator.GetEvent<ChartTemplateRenamedEvent>().Unsubscribe(OnChartTemplateRenamed);
            _eventAggregator.GetEvent<ChartTemplateChangedEvent>().Unsubscribe(OnChartTemplateChanged);
            _eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Unsubscribe(OnChartTemplateListChanged);
            _dockingService = null;
            _interactionService = null;
            _chartTemplateService = null;
            _eventAggregator = null;
            _parentModel = null;
        }

        private void OnTemplateNameChanged()
        {
            // An empty key means the chart runs on content stored only with the chart, so nothing
            // is loaded.
            if (string.IsNullOrEmpty(_templateKey))
            {
                _isNeedToSave = true;
                return;
            }

            // If the service returns null here, the EffectiveTemplate setter substitutes the
            // default template before it is applied.
            ChartTemplate template = _chartTemplateService.Get(_templateKey);
            EffectiveTemplate = template;
            _isNeedToSave = false;
            LoadObjectsFromTemplate();
        }

        private void OnChartTemplateRenamed(ChartTemplateRenamedEventArgs e)
        {
            if (e.OldName == TemplateKey)
            {
                // Writes the field directly so a rename updates the displayed key without
                // reloading the template or asking for confirmation.
                _templateKey = e.NewName;
                OnPropertyChanged("TemplateKey");
                OnPropertyChanged("TemplateName");
            }
        }

        private void OnChartTemplateChanged(ChartTemplateChangedEventArgs e)
        {
            // Reloads only when the event carries a different instance than the one in use, so an
            // event holding the very template this chart already has does not rebuild the chart.
            if (e.TemplateName == TemplateKey && !ReferenceEquals(e.Template, EffectiveTemplate))
                OnTemplateNameChanged();
        }

        private void OnChartTemplateListChanged(ITemplateInfo[] templates)
        {
            ChartTemplates.Fill(GetTemplates());
            // If the current key is no longer listed, the template is flagged so CustomTemplate
            // keeps its content with the chart.
            if (!string.IsNullOrWhiteSpace(TemplateKey) && ChartTemplates.All(p => p.Key != TemplateKey))
                _isNeedToSave = true;
        }

        private IEnumerable<TemplateInfoView> GetTemplates()
        {
            return _chartTemplateService.ListAll().Select(e => new TemplateInfoView(e, _localizationRegistry));
        }

        private void LoadObjectsFromTemplate()
        {
            // Drawing is paused while the chart is rebuilt and restored to match chart visibility
            // at the end; the null-conditional chain lets this step be skipped when no requestor
            // resolves.
            var drawRequestor = _parentModel?.ServiceLocator?.Resolve<IDrawRequestor>();
            drawRequestor.Do(e => e.IsDrawingEnabled = false);

            _parentModel.IndicatorRunner.RestoreState(_effectiveTemplate.Indicators);
            // Auto trading is switched off on every template trading system before restoring, so
            // applying a template never starts automated trading.
            _effectiveTemplate.TradingSystems.ForEach(e => e.AutoTradeEnabled = false);
            _parentModel.TradingSystemRunner.RestoreState(_effectiveTemplate.TradingSystems);

            // First throws unless both the chart and the template contain a Bars frame.
            IFrame realMainFrame = _parentModel.Frames.First(e => e.Type == FrameType.Bars);
            Guid realMainFrameId = realMainFrame.Id;

            IFrame[] templateFrames = FrameStateHelper.ToFrames(_effectiveTemplate.Frames);
            IFrame stateMainFrame = templateFrames.First(e => e.Type == FrameType.Bars);
            Guid stateMainFrameId = stateMainFrame.Id;
            // The template's Bars frame is swapped for the chart's live one, so the main frame
            // instance survives the template change.
            templateFrames[templateFrames.IndexOf(stateMainFrame)] = realMainFrame;
            _parentModel.Frames.Set(templateFrames);

            // Only algorithm and balloon objects are replaced; other chart objects remain.
            _parentModel.Objects.Remove(e => e is AlgorithmObjectBase
                || e is TradingSystemBalloonObject || e is IndicatorBalloonObject);
            IChartObject[] objects = _effectiveTemplate.IndicatorObjects.Cast<IChartObject>()
                .Concat(_effectiveTemplate.TradingSystemObjects)
                .Concat(_effectiveTemplate.TradingSystemBalloonObjects)
                .Concat(_effectiveTemplate.IndicatorBalloonObjects).ToArray();
            // Objects that belonged to the template's main frame are re-pointed to the live frame,
            // for example an object with FrameId equal to stateMainFrameId ends up with
            // realMainFrameId.
            objects.Where(e => e.FrameId == stateMainFrameId).ForEach(e => e.FrameId = realMainFrameId);
            _parentModel.Objects.AddRange(objects);

            // Runs after frames and objects are in place so everything added above gets attached.
            _parentModel.AttachObjectsAndAdapters();

            drawRequestor.Do(e => e.IsDrawingEnabled = _parentModel.IsChartVisible);
        }

        private void OnManageTemplatesExecuted()
        {
            _dockingService.OpenView(CommonViews.ChartTemplateList);
        }

        private void OnChangeTemplateCommandExecuted(ITemplateInfo templateInfo)
        {
            TemplateKey = templateInfo.Key;
        }

        private void OnSaveTemplateExecuted()
        {
            // With no key or with a predefined template, Save falls back to Save As, so predefined
            // templates are never overwritten here.
            if (string.IsNullOrWhiteSpace(TemplateKey) || _chartTemplateService.IsPredefinedTemplate(TemplateKey))
            {
                OnSaveTemplateAsExecuted();
                return;
            }

            SaveEffectiveTemplate(TemplateKey);
        }

        private void OnSaveTemplateAsExecuted()
        {
            var vm = _interactionService.ShowDialogEx<NamePromptView, ChartTemplateNameViewModel>();
            // A cancelled or closed dialog leaves the template and key untouched.
            if (vm.DialogResult != true)
                return;

            SaveEffectiveTemplate(vm.Name);
            // The field is set directly so the template just saved is not reloaded and no
            // confirmation is asked.
            _templateKey = vm.Name;
            OnPropertyChanged("TemplateKey");
        }

        private void SaveEffectiveTemplate(string name)
        {
            // The chart state is captured into the template before storing, so the stored copy is
            // current; then its dirty state and the save flag are cleared.
            EffectiveTemplate.SaveState(_parentModel);
            _chartTemplateService.SaveOrUpdate(name, EffectiveTemplate);
            EffectiveTemplate.ResetDirty();
            _isNeedToSave = false;
        }
    }
}
