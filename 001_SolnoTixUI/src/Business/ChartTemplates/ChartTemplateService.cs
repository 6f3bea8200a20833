/*
 * Manages chart templates: built-in templates produced by factory methods, and user templates
 * stored as XML text files in the chart-templates storage folder. Get either invokes a factory or
 * deserializes the stored file. SaveOrUpdate, Rename and Delete throw when given a built-in key.
 * Writes publish Prism events so open views can react, and whenever the set of stored names may
 * change, the whole list from ListAll is republished. Which of two built-in defaults is offered
 * depends on a ForexJp flag in the current session's server settings, looked up lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor;
using IxneDor.Business.Storage;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.Business.ChartTemplates
{
    public class ChartTemplateService : IChartTemplateService
    {
        public const string SaveConfirmationKey = "ChartTemlate_SaveConfirmation";
        private const FolderType Folder = FolderType.ChartTemplates;
        private readonly IStorageService _storageService;
        private readonly ITypeNamesXMLNormalize _typeNamesXmlNormalize;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISettingsService _settingsService;
        private readonly IInteractionService _interactionService;
        private readonly Func<IDockingService> _getDockingService;
        private ISession _session;
        private readonly object _sessionLockObj = new object();

        /// <summary>
        /// Every built-in key mapped to the factory that builds it; IsPredefinedTemplate checks
        /// against all eight keys here.
        /// </summary>
        private static readonly Dictionary<string, Func<ChartTemplate>> PredefinedTemplates =
            new Dictionary<string, Func<ChartTemplate>>
            {
                { ChartTemplateDefaultName.Black, BlackTemplate.Create },
                { ChartTemplateDefaultName.BlackOnWhite, BlackOnWhiteTemplate.Create },
                { ChartTemplateDefaultName.Blue, BlueTemplate.Create },
                { ChartTemplateDefaultName.GreenOnBlack, GreenOnBlackTemplate.Create },
                { ChartTemplateDefaultName.Silver, SilverTemplate.Create },
                { ChartTemplateDefaultName.YellowOnBlack, YellowOnBlackTemplate.Create },
                { ChartTemplateDefaultName.Default, DefaultTemplate.Create},
                { ChartTemplateDefaultName.ForexJpTemplate, ForexJpTemplate.Create},
            };

        /// <summary>
        /// The six built-in names that ListAll always shows; it adds exactly one of Default or
        /// ForexJpTemplate depending on the session, so the list shows seven built-ins.
        /// </summary>
        private static readonly string[] PredefinedTemplateNames = new[]
        {
            ChartTemplateDefaultName.Black,
            ChartTemplateDefaultName.BlackOnWhite,
            ChartTemplateDefaultName.Blue,
            ChartTemplateDefaultName.GreenOnBlack,
            ChartTemplateDefaultName.Silver,
            ChartTemplateDefaultName.YellowOnBlack,
        };

        /// <summary>
        /// Only the storage service and event aggregator are checked for null; the other
        /// dependencies are stored as given. The docking service is passed as a factory and is
        /// resolved on each save.
        /// </summary>
        public ChartTemplateService(IStorageService storageService,
            IEventAggregator eventAggregator,
            ISettingsService settingsService,
            IInteractionService interactionService, Func<IDockingService> getDockingService, ITypeNamesXMLNormalize typeNamesXmlNormalize)
        {
            if (storageService == null)
            {
                throw new ArgumentNullException("storageService");
            }
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            _storageService = storageService;
            _eventAggregator = eventAggregator;
            _settingsService = settingsService;
            _interactionService = interactionService;
            _getDockingService = getDockingService;
            _typeNamesXmlNormalize = typeNamesXmlNormalize;
        }

        public string DefaultTemplateKey
        {
            get
            {
                // A saved name wins; a null, empty or whitespace setting falls back to the
                // session-dependent built-in default.
                var value = _settingsService.LoadData<string>(SettingsDataType.DefaultChartTemplateName);
                if (String.IsNullOrWhiteSpace(value))
                {
                    return IsForexJp() ? ChartTemplateDefaultName.ForexJpTemplate : ChartTemplateDefaultName.Default;
                }
                return value;
            }
            set
            {
                _settingsService.SaveData(SettingsDataType.DefaultChartTemplateName, value);
            }
        }

        public void SaveOrUpdate(string key, ChartTemplate template)
        {
            // Built-in names are reserved, so a user template can never shadow a factory template
            // under the same key.
            if (this.IsPredefinedTemplate(key))
            {
                throw new ArgumentException("Template name can't be equal to predefined template name.");
            }

            // Collects the titles of open chart views that use this template, so overwriting it
            // only needs confirmation when a live chart would change.
            var charts = this._getDockingService().FindModels<IInstrumentChartViewModel>()
                .Where(e => e.TemplateName == key).Select(e => e.Title).ToArray();
            if (charts.IsNotEmpty())
            {
                // A dialog closed without a result gives a null DialogResult, which reads as false
                // and cancels the save.
                var saveConfirmationResult = this._interactionService.ShowDialogEx<SaveChartTemplateConfirmationView, SaveChartTemplateConfirmationViewModel>().DialogResult.GetValueOrDefault();
                if (!saveConfirmationResult)
                    return;
            }

            // Checked before writing, because after SaveText the file always exists and a new
            // template could not be told from an overwrite.
            var templateExists = _storageService.FileExists(key, Folder);
            _storageService.SaveText(key, Folder, XmlSerialaizerHelper.ToXml(template));

            // Published on every save, new or overwritten, so charts using the key can apply the
            // new settings.
            _eventAggregator.GetEvent<ChartTemplateChangedEvent>().Publish(new ChartTemplateChangedEventArgs(key, template));

            // Only a newly created file changes the set of names; overwriting keeps the list as it
            // is.
            if (!templateExists)
            {
                NotifyTemplateListChanged();
            }
        }

        public ITemplateInfo[] ListAll()
        {
            // Built-ins come first, marked true, then stored file names, marked false; the stored
            // names are listed without checking them against built-in keys.
            return PredefinedTemplateNames.Concat(this.IsForexJp()
                    ? ChartTemplateDefaultName.ForexJpTemplate
                    : ChartTemplateDefaultName.Default).Select(e => (ITemplateInfo)new TemplateInfo(e, true))
                .Concat(_storageService.ListFiles(Folder, "*", true).Select(item =>
                    new TemplateInfo(item, false)))
                .ToArray();
        }

        public void Clone(string sourceKey, string newKey)
        {
            if (IsPredefinedTemplate(sourceKey))
            {
                ClonePredefinedTemplate(sourceKey, newKey);
                return;
            }

            CloneCustomTemplate(sourceKey, newKey);
        }

        /// <summary>
        /// Keeps the stored text unchanged by copying it to the new key, and notifies listeners of
        /// the old and new key as well as the list change.
        /// </summary>
        public void Rename(string sourceKey, string newKey)
        {
            if (IsPredefinedTemplate(sourceKey))
            {
                throw new InvalidOperationException("Predefined template can't be renamed");
            }

            if (!Exists(sourceKey))
            {
                throw new InvalidOperationException("Source file doesn't exists.");
            }

            // The text is read before the delete, because the source file is gone afterwards.
            var text = _storageService.LoadText(sourceKey, Folder);
            _storageService.DeleteFile(sourceKey, Folder);
            _storageService.SaveText(newKey, Folder, text);

            _eventAggregator.GetEvent<ChartTemplateRenamedEvent>().Publish(new ChartTemplateRenamedEventArgs(sourceKey, newKey));

            NotifyTemplateListChanged();
        }

        public bool Exists(string key)
        {
            return IsPredefinedTemplate(key) || _storageService.FileExists(key, Folder);
        }

        public void Delete(string key)
        {
            if (IsPredefinedTemplate(key))
            {
                throw new InvalidOperationException("Predefined template can't be removed");
            }

            _storageService.DeleteFile(key, FolderType.ChartTemplates);
            NotifyTemplateListChanged();
        }

        public ChartTemplate Get(string key)
        {
            // A built-in template is produced by calling its factory on each request. A stored one
            // is deserialized from XML after the type-name normalizer has run.
            var result = IsPredefinedTemplate(key)
                ? GetPredefinedTemplate(key)
                : StorageServiceHelper.Load<ChartTemplate>(this._storageService, key, Folder, this._typeNamesXmlNormalize);
            // Loading may yield null, which is returned as is. Otherwise the dirty flag is
            // cleared, so the template starts unmodified after load.
            result?.ResetDirty();
            return result;
        }

        public bool IsPredefinedTemplate(string key)
        {
            return PredefinedTemplates.Keys.Contains(key);
        }

        private static ChartTemplate GetPredefinedTemplate(string name)
        {
            return PredefinedTemplates[name]();
        }

        private void ClonePredefinedTemplate(string sourceTemplateName, string newTemplateName)
        {
            // Built-ins have no stored file, so the factory output is serialized to XML to create
            // the user copy.
            var newTemplateXml = XmlSerialaizerHelper.ToXml(GetPredefinedTemplate(sourceTemplateName));
            _storageService.SaveText(newTemplateName, ChartTemplateService.Folder, newTemplateXml);
            NotifyTemplateListChanged();
        }

        private void CloneCustomTemplate(string sourceTemplateName,string newTemplateName)
        {
            // Custom clones copy the raw XML without deserializing it, so the file is duplicated
            // byte for byte as text.
            var sourceTemplateXml = _storageService.LoadText(sourceTemplateName, ChartTemplateService.Folder);
            _storageService.SaveText(newTemplateName, ChartTemplateService.Folder, sourceTemplateXml);
            NotifyTemplateListChanged();
        }

        private void NotifyTemplateListChanged()
        {
            // Subscribers receive a full snapshot of the list rather than the one name that
            // changed.
            _eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Publish(ListAll());
        }

        private bool IsForexJp()
        {
            // Double-checked lazy lookup, so concurrent callers resolve the session once under the
            // lock. If the locator returns null, the field stays null and the lookup is retried on
            // the next call.
            if (this._session == null)
            {
                lock (this._sessionLockObj)
                {
                    if (this._session == null)
                    {
                        this._session = ServiceLocator.TryGetInstance<ISession>();
                    }
                }
            }
            // Without a session or server settings, the result is false, so the plain Default
            // template is used.
            return this._session?.ServerSettings?.IsForexJp ?? false;
        }
    }
}
