/*
 * Provides a forex-branded forgotten-password link builder that passes its services straight to
 * the base class and adds only three internal culture-name constants for Chinese, Japanese and
 * English.
 */
using GALVENO.Services.Localization;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;

namespace AT.Brand.Forex.Services
{
    public class ForexForgottenPasswordLinkBuilder : ForgottenPasswordLinkBuilder
    {
        internal const string ForexKeyChinese = "zh-CHS";
        internal const string ForexKeyJapanese = "ja-JP";
        internal const string ForexKeyEnglish = "en";

        public ForexForgottenPasswordLinkBuilder(ILocalizationService localizationService, IBrandedApplication application) 
            : base(localizationService, application)
        {
        }
    }
}
