using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using IxneDor.Enums;
using IxneDor.Interfaces;
using IxneDor.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.Storage;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Themes;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.ViewModels.Properties;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// Main menu for the app
    /// </summary>
    public class MainMenuViewModel : ToolBarViewModel
    {
	    /// <summary>
	    /// Each menu entry forwards to one service. The editor options are read once, in the
	    /// constructor.
	    /// </summary>
	    private readonly IApplicationLifetimeManager _lifetimeManager;
	    private readonly IStudioDockingService _dockingService;
	    private readonly ISettingsService _settingsService;
	    private readonly IInteractionService _interactionService;
	    private readonly IThemeRegistry _themeRegistry;
        private readonly ILocalizationService _localizationService;
	    private readonly IPathBuilder _pathBuilder;

	    /// <summary>
        /// Constructor
        /// </summary>
        public MainMenuViewModel(IApplicationLifetimeManager lifetimeManager, IStudioDockingService dockingService, ISettingsService settingsService, IInteractionService interactionService, IThemeRegistry themeRegistry, IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry, IPathBuilder pathBuilder, ILocalizationService localizationService, IBrandedApplication application) : base(eventAggregator, dockingService, application)
        {
	        _lifetimeManager = lifetimeManager;
            _dockingService = dockingService;
            _settingsService = settingsService;
            _interactionService = interactionService;
            _themeRegistry = themeRegistry;
	        _pathBuilder = pathBuilder;
            _localizationService = localizationService;
            // This takes the TextEditorProperties.Switches instance current at construction. The
            // property is not re-read later.
            EditorOptions = propertyRegistry.Properties.TextEditorProperties.Switches;
            ExitCommand = new DelegateCommandEx(() =>
	        {
		        _lifetimeManager.Shutdown();
	        });
            AboutCommand = new DelegateCommandEx(() =>
	        {
		        _interactionService.ShowAboutDialog();
	        });
            OpenDataFolderCommand = new DelegateCommandEx(OnOpenDataFolderCommand);
			ChangeLanguageCommand = new DelegateCommandEx<LanguageInfo>(OnChangeLanguageCommand);
			ChangeThemeCommand = new DelegateCommandEx<Theme>(OnChangeThemeCommand);
			OpenPanelCommand = new DelegateCommandEx<ViewType>(OnOpenPanelCommand);
        }

        /// <inheritdoc />
        public override void OnLoad()
        {
			// The stored theme is applied on load, after the base class has loaded, rather than in
			// the constructor.
			base.OnLoad();
			// on the startup use the scheme stored in the setting file
			_themeRegistry.CurrentTheme = GetSelectedScheme();
		}

		private void OnOpenDataFolderCommand()
        {
            _interactionService.OpenFolder(_pathBuilder.GetFolderPath(FolderType.Data));
        }

        private void OnOpenPanelCommand(ViewType viewType)
        {
            // A null panel type is ignored instead of being passed to the docking service.
            Enumeration enumeration = viewType;
            if (enumeration == null)
            {
                return;
            }
            _dockingService.OpenView(viewType);
        }

		private void OnChangeThemeCommand(Theme theme)
		{
			_themeRegistry.CurrentTheme = theme;
			_settingsService.SaveData(Business.Settings.SettingsDataType.CurrentTheme, theme.ThemeName);
		}

		private void OnChangeLanguageCommand(LanguageInfo language)
		{
			_localizationService.ChangeCurrentLanguage(language);
		}

        /// <summary>
        /// Editor Options to use when creating the editors
        /// </summary>
        public TextEditorOptions EditorOptions { get; private set; }

        /// <summary>
        /// List of supported languages
        /// </summary>
        public LanguageInfo[] SupportedProviders => _localizationService.Languages;

		/// <summary>
		/// List of supported themes.
		/// </summary>
		public IEnumerable<Theme> SupportedThemes => _themeRegistry.AllThemes;

		/// <summary>
		/// Command to exit the app
		/// </summary>
		public ICommand ExitCommand { get; private set; }

		/// <summary>
		/// Command to show the about dialog
		/// </summary>
		public ICommand AboutCommand { get; private set; }

		/// <summary>
		/// Command to open the data folder
		/// </summary>
		public IDelegateCommand OpenDataFolderCommand { get; private set; }

        /// <summary>
        /// Command to change language.
        /// </summary>
        public ICommand ChangeLanguageCommand { get; private set; }

		/// <summary>
		/// Command to change theme.
		/// </summary>
		public ICommand ChangeThemeCommand { get; private set; }

        /// <summary>
        /// Command to open a panel
        /// </summary>
        public ICommand OpenPanelCommand { get; private set; }

        /// <summary>
        /// The theme name is stored under SettingsDataType.CurrentTheme. When nothing is stored or no
        /// theme has that exact name, the first registered theme is used. This returns null when no
        /// themes are registered.
        /// </summary>
        private Theme GetSelectedScheme()
        {
            var lastUsedScheme = _settingsService.LoadData<string>(Business.Settings.SettingsDataType.CurrentTheme);
	        if (string.IsNullOrEmpty(lastUsedScheme))
	        {
		        return SupportedThemes.FirstOrDefault();
	        }
	        var theme = SupportedThemes.Where(thema => thema.ThemeName == lastUsedScheme).FirstOrDefault();
            return theme ?? SupportedThemes.FirstOrDefault();
        }
    }
}
