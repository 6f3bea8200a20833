/*
 * Dialog that picks a diagnostic mode and per-folder options, then starts diagnostics with them.
 * Folder options come from the public properties of DiagnosticsSettings, bound to the service's
 * current settings, and the modes come from the DiagnosticMode enum. The mode starts as Standard,
 * and each change loads that mode's localised description. Submitting builds a fresh settings
 * object, lets every option write into it for the chosen mode, and passes it to the service's
 * Start.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class DiagnosticsSettingsViewModel : DialogViewModel
    {
        private readonly IDiagnosticsService _diagnosticsService;
        
        private static readonly string TimeLimitMessagePropertyName = PropertyName.For<DiagnosticsSettingsViewModel>(p => p.TimeLimitMessage);

        public OptionViewModel[] Folders { get; private set; }

        private DiagnosticMode _mode;

        public DiagnosticMode Mode {
            
            get { return _mode; }
            set { Set(ref _mode, value, OnModeChanged); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            private set { Set(ref _description, value); }
        }

        /// <summary>
        /// Formatted with the fixed argument 10 on every read, so it needs a change notification
        /// only when the language changes.
        /// </summary>
        public string TimeLimitMessage => GetString("DiagnosticsSettings_TimeLimitMessage", 10);

        public ItemModel<Enum>[] Modes { get; set; }

        protected override string KeyTitle => "DiagnosticsSettings_Title";

        public DiagnosticsSettingsViewModel(IDiagnosticsService diagnosticsService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            _diagnosticsService = diagnosticsService;
            var properties = typeof(DiagnosticsSettings).GetProperties();
            Folders = properties.Select(e => new OptionViewModel(e, localizationRegistry, _diagnosticsService.DiagnosticsSettings)).ToArray();
            Modes = GetModels<DiagnosticMode>().ToArray();
            Mode = DiagnosticMode.Standard;
        }

        protected override void OnSubmit()
        {
            base.OnSubmit();
            
            // A new object, so Start receives what the options write rather than the current
            // settings changed in place.
            var settings = new DiagnosticsSettings();
            Folders.ForEach(e => e.Save(settings, Mode));
            
            _diagnosticsService.Start(settings);
        }

        private void OnModeChanged()
        {
            // The key comes from the enum name; for example, Standard gives
            // "DiagnosticsSettings_Standard_Tooltip".
            Description = GetString($"DiagnosticsSettings_{Mode}_Tooltip", false);
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            OnPropertyChanged(TimeLimitMessagePropertyName);
        }
    }
}
