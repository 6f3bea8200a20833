namespace GALVENO.Services.Localization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Dynamic;
    using System.Globalization;

    using IxneDor.Interfaces.Localization;
    using IxneDor.Localization;

    using Prism.Events;

    /// <summary>
    /// A part's translated texts, read once through its loader, with the provider of the language in use.
    /// Following the localization service, it changes provider when the language changes.
    /// </summary>
    public class LocalizationRegistry : ILocalizationRegistry, INotifyPropertyChanged
    {
        private readonly ILocalizationLoader _loader;
        private IDictionary<string, IDictionary<string, string>> _texts;

        /// <summary>
        /// Shows the texts in the service's current language and follows its changes.
        /// </summary>
        public LocalizationRegistry(IEventAggregator eventAggregator, ILocalizationService localizationService, ILocalizationLoader loader)
            : this(eventAggregator, loader, localizationService.CurrentLanguage.Language)
        {
            eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(
                e =>
                {
                    this.CurrentProvider = this.CreateProvider(localizationService.CurrentLanguage.Language);
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Resources)));
                },
                ThreadOption.PublisherThread,
                true);
        }

        /// <summary>
        /// Shows the texts in the given language.
        /// </summary>
        public LocalizationRegistry(IEventAggregator eventAggregator, ILocalizationLoader loader, Language language)
        {
            this._loader = loader;
            this.CurrentProvider = this.CreateProvider(language);
        }

        /// <summary>
        /// Gets the provider of the current language.
        /// </summary>
        public ILocalizationProvider CurrentProvider { get; private set; }

        /// <summary>
        /// Gets the texts of the current language as an object whose members are the keys, which the
        /// bindings on "Resources.&lt;key&gt;" read; a key is looked up as the provider's GetString does.
        /// </summary>
        public object Resources => this.CurrentProvider;

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        private ILocalizationProvider CreateProvider(Language language)
        {
            var texts = this._texts ?? (this._texts = this._loader.Load());
            return new Provider(language, FindTexts(texts, language), FindTexts(texts, Language.English));
        }

        /// <summary>
        /// The texts of the language, whether the source names it by culture name ("en-US"), two-letter
        /// code ("en"), identifier ("1033") or name ("English"); empty when it has none.
        /// </summary>
        private static IDictionary<string, string> FindTexts(IDictionary<string, IDictionary<string, string>> texts, Language language)
        {
            var culture = CultureInfo.GetCultureInfo((int)language);
            var ids = new[]
            {
                culture.Name, culture.TwoLetterISOLanguageName, ((int)language).ToString(CultureInfo.InvariantCulture), language.ToString()
            };
            foreach (var id in ids)
            {
                IDictionary<string, string> result;
                if (texts.TryGetValue(id, out result))
                {
                    return result;
                }
            }

            return new Dictionary<string, string>();
        }

        /// <summary>
        /// The texts of one language; a text it lacks is taken from English.
        /// </summary>
        private sealed class Provider : DynamicObject, ILocalizationProvider
        {
            private const char LeftToRightMark = '\u200E';

            private readonly IDictionary<string, string> _texts;
            private readonly IDictionary<string, string> _fallback;

            public Provider(Language language, IDictionary<string, string> texts, IDictionary<string, string> fallback)
            {
                this.Language = language;
                this.Culture = CultureInfo.GetCultureInfo((int)language);
                this._texts = texts;
                this._fallback = fallback;
            }

            public Language Language { get; }

            public CultureInfo Culture { get; }

            public int CultureId => (int)this.Language;

            public StringFormat StringFormat => this.Culture.TextInfo.IsRightToLeft
                ? new StringFormat(StringFormatFlags.DirectionRightToLeft)
                : new StringFormat();

            public string GetString(string key)
            {
                return this.GetString(key, false);
            }

            public string GetString(string key, bool nullIfMissing)
            {
                string text;
                if (key != null && (this._texts.TryGetValue(key, out text) || this._fallback.TryGetValue(key, out text)))
                {
                    return text;
                }

                return nullIfMissing ? null : key;
            }

            public string GetLtrMarkedString(string text)
            {
                return this.Culture.TextInfo.IsRightToLeft ? LeftToRightMark + text + LeftToRightMark : text;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = this.GetString(binder.Name);
                return true;
            }
        }
    }
}
