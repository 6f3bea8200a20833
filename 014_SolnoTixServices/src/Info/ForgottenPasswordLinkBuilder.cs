/*
 * Builds a password-reset URL by appending to a base link a culture parameter, taken from the
 * current UI language, and the application's configured theme. Example: with Japanese and theme T,
 * Build("B") returns "B?cu=ja-JP&theme=T".
 */
using IxneDor.Localization;
using GALVENO.Services.Localization;

namespace SolnoTix.Services.Info
{
    public class ForgottenPasswordLinkBuilder : IForgottenPasswordLinkBuilder
    {
        internal const string KeyChinese = "zh-CHS";
        internal const string KeyEnglish = "en";
        internal const string KeyJapan = "ja-JP";

        private readonly ILocalizationService _localizationService;
        private readonly Interfaces.IBrandedApplication _application;

        protected virtual string Theme => _application.Configuration.ResetPasswordTheme;
        protected Language Language => _localizationService.CurrentLanguage.Language;

        public ForgottenPasswordLinkBuilder(ILocalizationService localizationService,
            Interfaces.IBrandedApplication application)
        {
            _localizationService = localizationService;
            _application = application;
        }

        public virtual string Build(string baseLink)
        {
            return $"{baseLink}?{GetCultureString()}theme={Theme}";
        }

        /// <summary>
        /// Japanese and Chinese map to their own keys, and every other language falls back to
        /// English. An override may return null to omit the culture parameter.
        /// </summary>
        protected virtual string GetCulture()
        {
            switch (Language)
            {
                case Language.Japanese:
                    return KeyJapan;

                case Language.Chinese:
                    return KeyChinese;

                default:
                    return KeyEnglish;
            }
        }

        private string GetCultureString()
        {
            string culture = GetCulture();

            // The trailing ampersand lets theme follow directly. With a null culture the result is
            // "B?theme=T".
            return culture != null
                ? $"cu={culture}&"
                : string.Empty;
        }
    }
}
