/*
 * Extends UrlService with a getting-started link and keeps the RecogniaSendEmail flag in the
 * client preference settings. SetPatterns stores the getting-started URL from each URL set before
 * handing the set to the base. GetGettingStartedUrl pairs that URL with a title from the terminal
 * localization registry.
 */
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Time;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Services
{
    public class TerminalUrlService : UrlService
    {
        internal const string GettingStartedTitleKey = "GS_Title";

        private readonly ITerminalLocalizationRegistry _terminalLocalizationRegistry;
        /// <summary>
        /// Null until SetPatterns runs, and set back to null when SetPatterns receives null.
        /// </summary>
        private string _gettingStartedUrl;
        private readonly IClientPreferenceSettings _settings;

        /// <summary>
        /// Reads and writes go straight to the client preference settings, so the flag is kept with
        /// those properties.
        /// </summary>
        protected override bool? RecogniaSendEmail
        {
            get => _settings.RecogniaSendEmail;
            set => _settings.RecogniaSendEmail = value;
        }

        public TerminalUrlService(
        ISession session,
        IEventAggregator eventAggregator,
        ITerminalLocalizationRegistry terminalLocalizationRegistry,
        ILocalizationRegistry localizationRegistry,
        IBrandedApplication application,
        ILogger logger,
        IInteractionService interactionService,
        IPropertyRegistry propertyRegistry,
        ITimeService timeService,
        ISecurityService securityService)
        : base(session, eventAggregator, localizationRegistry, application, logger, interactionService, timeService, securityService)
        {
            _terminalLocalizationRegistry = terminalLocalizationRegistry;
            // The settings object is taken once at construction, so a later replacement of
            // ClientPreference in the registry is not seen here.
            _settings = propertyRegistry.Properties.ClientPreference;
        }

        protected override void SetPatterns(Urls urls)
        {
            _gettingStartedUrl = urls?.GettingStartedUrl;
            base.SetPatterns(urls);
        }

        public override UrlInfo GetGettingStartedUrl()
        {
            // The title is looked up on each call, so it follows the current localization
            // provider.
            return new UrlInfo(_gettingStartedUrl, _terminalLocalizationRegistry.CurrentProvider.GetString(GettingStartedTitleKey));
        }
    }
}
