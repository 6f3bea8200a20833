/*
 * Backs a fixed-size agreement dialog. The button captions come from localization keys, and the
 * body text is read once, at construction, from the session's server settings.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
    public class ChasingReturnsDisclaimerViewModel : DialogViewModel
    {
        private const string AgreeKey       = "IndicatorOrder_DisclaimerDialog_AgreeText";
        private const string DisagreeKey    = "IndicatorOrder_DisclaimerDialog_DontAgreeText";
        private const string DialogTitleKey = "ChasingReturns_Agreement_Title";

        /// <summary>
        /// Both captions are looked up on every read, so they follow the current language.
        /// AgreementText is fixed once the dialog is built.
        /// </summary>
        public string AgreeButtonText    => GetString(AgreeKey);
        public string DontAgreeButtonText => GetString(DisagreeKey);
        public string AgreementText { get; }

        protected override string KeyTitle => DialogTitleKey;

        public ChasingReturnsDisclaimerViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
                                                 ISession session)
            : base(localizationRegistry, eventAggregator)
        {
            var options = session.ServerSettings?.PerformanceAnalytic;
            // The server text is used only when the settings section exists and marks terms as
            // available. The null-conditional read above covers a missing ServerSettings, so in
            // any other case the body is an empty string.
            AgreementText = options != null && options.IsTermsAndConditionsAvailable? options.Text : string.Empty;
            DialogWidth = 640;
            DialogHeight = 350;
        }
    }
}
