/*
 * Backs a dockable panel that lists chart templates and lets the user rename, edit, clone, delete,
 * export, import, restore or set a default template. Rows come from the template service sorted by
 * key and are wrapped as TemplateInfoView. Each command acts on SelectedTemplate, and every
 * command's enabled state is re-evaluated whenever the selection changes. Edits go to the service,
 * and the visible list is rebuilt only when a ChartTemplateListChangedEvent arrives, keeping the
 * selection by key; the exception is the default flags, which SetAsDefault updates in place. Name
 * prompts, confirmations, property dialogs and file dialogs all go through the interaction
 * service.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Controls.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class ChartTemplateListViewModel : DockableViewModel
    {
        private readonly IFileSystem _fileSystem;
        private readonly IBrandedApplication _application;
        private readonly IChartTemplateService _chartTemplateService;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger;
        private readonly Func<ChartTemplateNameViewModel> _getChartTemplateNameViewModel;
        private readonly Func<IChartTemplatePropertyAdapterViewModel> _getChartTemplatePropertyAdapterViewModel;
        /// <summary>
        /// Backing field for SelectedTemplate. It is null when the list is empty, and then every
        /// command except Import is disabled.
        /// </summary>
        private TemplateInfoView _selectedTemplate;

        /// <summary>
        /// These are localization keys passed to GetString or to the confirmation box, not the
        /// displayed text itself.
        /// </summary>
        private const string ChartPropertiesDialogkey = "ChartTemplateName_ChartTemplateEditing";
        private const string TemplateReadingError = "ChartTemplateName_TemplateCantBeRestored";
        private const string RestoreDefaultsSettingsConfirmation = "ChartTemplateName_RestoreDefaultConfirmation";

        protected override string TitleResourceKey
        {
            get { return "Resources.ChartTemplateList_Title"; }
        }

        public ObservableCollectionEx<TemplateInfoView> Templates { get; }

        public TemplateInfoView SelectedTemplate
        {
            get { return _selectedTemplate; }
            // Refreshing after every assignment makes the IsPredefined and IsDefault guards get
            // re-evaluated for the newly selected row.
            set
            {
                Set(ref _selectedTemplate, value);
                RefreshCommandState();
            }
        }

        public override double Width
        {
            get { return 300; }
        }

        public IDelegateCommand RenameCommand { get; }

        public IDelegateCommand EditCommand { get; }

        public IDelegateCommand CloneCommand { get; }

        public IDelegateCommand DeleteCommand { get; }

        public IDelegateCommand ExportCommand { get; }

        public IDelegateCommand ImportCommand { get; }

        public IDelegateCommand RestoreDefaultCommand { get; }

        public IDelegateCommand SetAsDefaultCommand { get; }

        public ChartTemplateListViewModel(IChartTemplateService chartTemplateService,
            IInteractionService interactionService, ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator, Func<ChartTemplateNameViewModel> getChartTemplateNameViewModel,
            ILogger logger, IBrandedApplication application, IFileSystem fileSystem,
            Func<IChartTemplatePropertyAdapterViewModel> getChartTemplatePropertyAdapterViewModel)
            : base(localizationRegistry, eventAggregator, null)
        {
            _chartTemplateService = chartTemplateService;
            _interactionService = interactionService;
            _eventAggregator = eventAggregator;
            _getChartTemplateNameViewModel = getChartTemplateNameViewModel;
            _logger = logger;
            _application = application;
            _fileSystem = fileSystem;
            _getChartTemplatePropertyAdapterViewModel = getChartTemplatePropertyAdapterViewModel;

            // Each guard needs a selection. Predefined templates cannot be renamed, edited or
            // restored, and the default one cannot be deleted or set as default again. Import has
            // no guard, so it stays enabled.
            RenameCommand = new DelegateCommandEx(OnRenameCommandExecuted, () => SelectedTemplate != null && !SelectedTemplate.IsPredefined);
            EditCommand = new DelegateCommandEx(OnEditCommandExecuted, () => SelectedTemplate != null && !SelectedTemplate.IsPredefined);
            CloneCommand = new DelegateCommandEx(OnCloneCommandExecuted, () => SelectedTemplate != null);
            DeleteCommand = new DelegateCommandEx(OnDeleteCommandExecuted, () => SelectedTemplate != null && !SelectedTemplate.IsDefault && !SelectedTemplate.IsPredefined);
            ExportCommand = new DelegateCommandEx(OnExportCommandExecuted, () => SelectedTemplate != null);
            ImportCommand = new DelegateCommandEx(OnImportCommandExecuted);
            RestoreDefaultCommand = new DelegateCommandEx(OnRestoreDefaultExecuted, () => SelectedTemplate != null && !SelectedTemplate.IsPredefined);
            SetAsDefaultCommand = new DelegateCommandEx(OnSetAsDefaultExecuted, () => SelectedTemplate != null && !SelectedTemplate.IsDefault);
            // The commands must exist before this point, because assigning SelectedTemplate below
            // calls RefreshCommandState, which would throw if any command were still null.
            var templates = new ObservableCollectionEx<TemplateInfoView>();
            AddChild(templates);
            Templates = templates;
            Templates.AddRange(ConvertToModel(_chartTemplateService.ListAll()));
            SelectedTemplate = Templates.FirstOrDefault();
            // This subscription is removed in OnClose; without that, a closed panel would keep
            // receiving list updates.
            _eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Subscribe(OnChartTemplateListChanged);
        }

        public override void OnClose()
        {
            base.OnClose();
            _eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Unsubscribe(OnChartTemplateListChanged);
        }

        private void OnChartTemplateListChanged(System.Collections.Generic.IEnumerable<ITemplateInfo> templates)
        {
            // The key is captured before Fill because the rebuilt rows are new objects, so the old
            // selection reference could not be matched afterwards.
            var selectedKey = SelectedTemplate?.Key;
            Templates.Fill(ConvertToModel(templates));
            // Reselects the rebuilt entry with the same key; if it is gone, falls back to the
            // first entry.
            SelectedTemplate = Templates.FirstOrDefault(t => t.Key == selectedKey) ?? Templates.FirstOrDefault();
        }

        private void OnEditCommandExecuted()
        {
            var chartTemplatePropertyAdapterViewModel = _getChartTemplatePropertyAdapterViewModel.Invoke();
            chartTemplatePropertyAdapterViewModel.Title = GetString(ChartPropertiesDialogkey) + " " + SelectedTemplate.Name;
            // The dialog gets the stored template looked up by display name. Only a true result,
            // not false or null, saves the adapter's Model back under the same name.
            var dialogResult = _interactionService.ShowPropertiesDialog(chartTemplatePropertyAdapterViewModel, _chartTemplateService.Get(SelectedTemplate.Name));
            if (dialogResult == true)
            {
                _chartTemplateService.SaveOrUpdate(SelectedTemplate.Name, chartTemplatePropertyAdapterViewModel.Model);
            }
        }

        private void OnRestoreDefaultExecuted()
        {
            // The confirmation shows the template name and the application title. On yes, the
            // template's content is overwritten with the template stored as "Default".
            var result = _interactionService.ShowConfirmationBoxForKey(RestoreDefaultsSettingsConfirmation,
               SelectedTemplate.Name, _application.Configuration.Title);
            if (result)
            {
                _chartTemplateService.SaveOrUpdate(SelectedTemplate.Name,
                  _chartTemplateService.Get("Default"));
            }
        }

        private void OnImportCommandExecuted()
        {
            _interactionService.ShowOpenXmlDialog(ImportTemplate);
        }

        private void OnExportCommandExecuted()
        {
            _interactionService.ShowSaveXmlDialog(ExportTemplate);
        }

        private void ExportTemplate(string fileName)
        {
            // Exports the selected template looked up by key and serialized to XML. WriteAllText
            // replaces any existing content in the chosen file.
            _fileSystem.File.WriteAllText(fileName,
              XmlSerialaizerHelper.ToXml(_chartTemplateService.Get(SelectedTemplate.Key)));
        }

        private void OnRenameCommandExecuted()
        {
            // An empty result means the name prompt was cancelled or returned no name, so nothing
            // is renamed. The service is addressed by the current name, not by the key.
            var name = GetUniqueTemplateName(SelectedTemplate.Name);
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            _chartTemplateService.Rename(SelectedTemplate.Name, name);
        }

        private void OnCloneCommandExecuted()
        {
            // The name prompt starts empty, and the copy is made from the selected template's key.
            var name = GetUniqueTemplateName();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            _chartTemplateService.Clone(SelectedTemplate.Key, name);
        }

        private void OnDeleteCommandExecuted()
        {
            var name = SelectedTemplate.Name;
            // Deletion goes by name and only after confirmation. The command guard already
            // excludes the default and predefined templates.
            var result = _interactionService.ShowConfirmationBoxForKey("ChartTemplateName_DeleteConfirm", name);
            if (result)
            {
                _chartTemplateService.Delete(name);
            }
        }

        private void OnSetAsDefaultExecuted()
        {
            // Sets the default in the service and updates the row flags in place instead of
            // rebuilding the list, so only rows whose key matches get IsDefault true. The explicit
            // refresh is needed because changing IsDefault does not pass through the
            // SelectedTemplate setter.
            _chartTemplateService.DefaultTemplateKey = SelectedTemplate.Key;
            Templates.Foreach(p => p.IsDefault = p.Key == SelectedTemplate.Key);
            RefreshCommandState();
        }

        private System.Collections.Generic.IEnumerable<TemplateInfoView> ConvertToModel(System.Collections.Generic.IEnumerable<ITemplateInfo> templates)
        {
            // The default key is read once for the whole batch, and ToArray builds the rows a
            // single time so that enumerating the result again does not create new views. For
            // example, keys B and A with default B give row A (IsDefault false), then row B
            // (true).
            var defaultTemplateKey = _chartTemplateService.DefaultTemplateKey;
            return
                               templates.OrderBy(e => e.Key)
                                   .Select(e => new TemplateInfoView(e, LocalizationRegistry)
                                   {
                                       IsDefault = defaultTemplateKey == e.Key
                                   }).ToArray();

        }

        private void ImportTemplate(string fileName)
        {
            // Returns quietly on a failed read, because ReadTemplate has already shown the error.
            // The name prompt starts with the file name without its extension, so Trend.xml
            // suggests Trend.
            var template = ReadTemplate(fileName);
            if (template == null)
            {
                return;
            }
            var name = GetUniqueTemplateName(Path.GetFileNameWithoutExtension(fileName));
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            _chartTemplateService.SaveOrUpdate(name, template);
        }

        private ChartTemplate ReadTemplate(string fileName)
        {
            try
            {
                // A parse exception and a null result both fall through to the same error box and
                // a null return; only the exception is logged.
                var template = XmlSerialaizerHelper.ToObject<ChartTemplate>(_fileSystem.File.ReadAllText(fileName));
                if (template != null)
                {
                    return template;
                }
            }
            catch (Exception e)
            {
                _logger.Warning("Error read Chart template file {0} \n Error: {1}", fileName, e);
            }
            _interactionService.ShowErrorBox(GetString(TemplateReadingError));
            return null;
        }

        private string GetUniqueTemplateName(string defaultName)
        {
            // Returns string.Empty unless the dialog ends with DialogResult true, and callers
            // treat an empty string as a cancel. A true result with an empty Name is therefore
            // handled by those callers the same way.
            var viewmodel = _getChartTemplateNameViewModel.Invoke();
            viewmodel.InitialName = defaultName;
            _interactionService.ShowDialog<NamePromptView>(viewmodel);
            if (viewmodel.DialogResult != true)
            {
                return string.Empty;
            }
            return viewmodel.Name;
        }

        private string GetUniqueTemplateName()
        {
            return GetUniqueTemplateName(string.Empty);
        }

        /// <summary>
        /// Raises CanExecuteChanged on all eight commands so that bound controls re-query their
        /// guards.
        /// </summary>
        private void RefreshCommandState()
        {
            RenameCommand.RaiseCanExecuteChanged();
            EditCommand.RaiseCanExecuteChanged();
            CloneCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            ImportCommand.RaiseCanExecuteChanged();
            RestoreDefaultCommand.RaiseCanExecuteChanged();
            SetAsDefaultCommand.RaiseCanExecuteChanged();
        }
    }
}
