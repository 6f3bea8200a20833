namespace GALVENO.Services.Localization
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;

    using IxneDor.Interfaces;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Localization;
    using IxneDor.Logging;

    using GALVENO.UI.Events;

    using Prism.Events;

    using SolnoTix.Services;

    /// <summary>
    /// The languages the application offers and the one in use: the language saved in the settings,
    /// else the default one (<see cref="GetDefaultLanguage"/>), else English, kept in the settings of all users. A change
    /// is announced with <see cref="LocalizationChangingEvent"/>, then saved, set as the UI culture and announced again
    /// with <see cref="LocalizationChangedEvent"/>.
    /// </summary>
    public class LocalizationService : ILocalizationService, IRunnable
    {
        private readonly ISettingsService _settingsService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger;
        private readonly IDispatcher _dispatcher;
        private LanguageInfo _currentLanguage;

        /// <summary>
        /// Creates the service. The task queue is part of the signature the branded service passes on; nothing here queues work.
        /// </summary>
        public LocalizationService(ISettingsService settingsService, IEventAggregator eventAggregator, ILogger logger, ITaskQueue taskQueue, IDispatcher dispatcher)
        {
            this._settingsService = settingsService;
            this._eventAggregator = eventAggregator;
            this._logger = logger;
            this._dispatcher = dispatcher;
            this.Languages = Enum.GetValues(typeof(Language)).Cast<Language>().Distinct().Select(l => new LanguageInfo(l)).ToArray();
        }

        /// <summary>
        /// Gets the languages the application can be shown in.
        /// </summary>
        public LanguageInfo[] Languages { get; }

        /// <summary>
        /// Gets the language in use; read from the settings the first time.
        /// </summary>
        public LanguageInfo CurrentLanguage => this._currentLanguage ?? (this._currentLanguage = this.LoadLanguage());

        /// <summary>
        /// Sets the UI culture of the language in use.
        /// </summary>
        public void Start()
        {
            this.ApplyCulture(this.CurrentLanguage);
        }

        /// <summary>
        /// Nothing to stop.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Announces the coming change, switches to the language, saves the choice and announces it; choosing the language
        /// in use does nothing.
        /// </summary>
        public void ChangeCurrentLanguage(LanguageInfo language)
        {
            if (language == null || language.Language == this.CurrentLanguage.Language)
            {
                return;
            }

            this._currentLanguage = this.Languages.FirstOrDefault(l => l.Language == language.Language) ?? language;
            this._eventAggregator.GetEvent<LocalizationChangingEvent>().Publish(new LocalizationChangingEventArgs(this._currentLanguage));
            this._settingsService.SaveText(SettingsDataType.Localization, this._currentLanguage.Language.ToString());
            this.ApplyCulture(this._currentLanguage);
            this._eventAggregator.GetEvent<LocalizationChangedEvent>().Publish(EventArgs.Empty);
        }

        /// <summary>
        /// The language to use when none is saved; null for English.
        /// </summary>
        protected virtual LanguageInfo GetDefaultLanguage()
        {
            return null;
        }

        private LanguageInfo LoadLanguage()
        {
            try
            {
                Language saved;
                var text = this._settingsService.LoadText(SettingsDataType.Localization);
                if (!string.IsNullOrEmpty(text) && Enum.TryParse(text, out saved))
                {
                    var language = this.Languages.FirstOrDefault(l => l.Language == saved);
                    if (language != null)
                    {
                        return language;
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Warning("The saved language could not be read.", ex);
            }

            return this.GetDefaultLanguage() ?? this.Languages.First(l => l.Language == Language.English);
        }

        /// <summary>
        /// New threads and the UI thread show texts and formats of the language.
        /// </summary>
        private void ApplyCulture(LanguageInfo language)
        {
            CultureInfo.DefaultThreadCurrentUICulture = language.Culture;
            if (this._dispatcher.CheckAccess())
            {
                Thread.CurrentThread.CurrentUICulture = language.Culture;
            }
            else
            {
                this._dispatcher.Invoke(() => Thread.CurrentThread.CurrentUICulture = language.Culture);
            }
        }
    }
}
