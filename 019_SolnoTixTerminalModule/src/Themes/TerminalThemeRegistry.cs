using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.TerminalModule.Interfaces;
using SolnoTix.UI.Business.Themes;
using Prism.Events;

namespace SolnoTix.TerminalModule.Themes
{
    /// <summary>
    /// The terminal's theme registry: the trading themes, and the chosen theme kept in the
    /// settings so the next start opens with it.
    /// </summary>
    public class TerminalThemeRegistry : TradeThemeRegistry, ITerminalThemeRegistry
    {
        private readonly ISettingsService _settingsService;

        public TerminalThemeRegistry(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, IApplication application, ISettingsService settingsService)
            : base(eventAggregator, localizationRegistry, application)
        {
            _settingsService = settingsService;
        }

        /// <summary>
        /// Stores the current theme's name under the key the shell reads at start-up.
        /// </summary>
        public void SaveState()
        {
            if (CurrentTheme != null)
            {
                _settingsService.SaveData(SettingsDataType.Skin, CurrentTheme.ThemeName);
            }
        }
    }
}
