using System;
using System.Linq;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Time;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects.Extensions;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using Prism.Events;

namespace SolnoTix.Services.Info
{
    /// <summary>
    /// Builds the web links of the client from the URL patterns of the server settings. Patterns
    /// take numbered placeholders: {0} is the session id, {1} the logon user name, and the
    /// arguments of each link follow from {2}.
    /// </summary>
    public class UrlService : IUrlService, IRunnable
    {
        internal const string RecogniaShareEmailConfirmKey = "Recognia_ShareEmail_Confirm";
        private const string TitleKeySuffix = "_Title";

        private readonly ISession _session;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ILogger _logger;
        private readonly IInteractionService _interactionService;
        private readonly ITimeService _timeService;
        private readonly ISecurityService _securityService;
        private Urls _urls;

        /// <summary>
        /// Whether the user agreed to pass the email address to Recognia; null until asked. Kept
        /// for this run only; subclasses may persist it.
        /// </summary>
        protected virtual bool? RecogniaSendEmail { get; set; }

        public UrlService(ISession session, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry,
            IBrandedApplication application, ILogger logger, IInteractionService interactionService,
            ITimeService timeService, ISecurityService securityService)
        {
            _session = session;
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _interactionService = interactionService;
            _timeService = timeService;
            _securityService = securityService;
        }

        public bool HasPerformanceAnalyticUrl => _session.ServerSettings?.PerformanceAnalytic?.IsPerformanceAnalyticAvailable == true;
        public bool HasTechnicalUrl => !string.IsNullOrEmpty(_urls?.TechnicalUrl);
        public bool HasTechnicalSupportForumUrl => !string.IsNullOrEmpty(_urls?.TechnicalSupportForum);
        public bool HasFundamentalUrl => !string.IsNullOrEmpty(_urls?.FundamentalUrl);

        /// <summary>
        /// Subscribes to server settings changes and takes the patterns the session already has.
        /// </summary>
        public void Start()
        {
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
            OnServerSettingsChanged(_session.ServerSettings);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
        }

        public UrlInfo GetPerformanceAnalyticUrl() =>
            new UrlInfo(Fill(_session.ServerSettings?.PerformanceAnalytic?.WebUrl), GetString("MainMenu_View_PerformanceAnalytics"));

        public UrlInfo GetTechnicalUrl() => new UrlInfo(Fill(_urls?.TechnicalUrl), GetString("MainMenu_ResearchAndIdeas_TechnicalAnalysis"));

        public UrlInfo GetFundamentalUrl() => new UrlInfo(Fill(_urls?.FundamentalUrl), GetString("MainMenu_ResearchAndIdeas_FundamentalResearch"));

        public UrlInfo GetTechnicalSupportForumUrl() => new UrlInfo(Fill(_urls?.TechnicalSupportForum), GetString("MainMenu_Help_TechnicalSupportForums"));

        /// <summary>
        /// {2} is the market id and {3} the escaped market name; the title is the name.
        /// </summary>
        public UrlInfo GetMarketInfoUrl(int marketId, string name) =>
            new UrlInfo(Fill(_urls?.MarketUrlPattern, marketId, Uri.EscapeDataString(name ?? string.Empty)), name);

        /// <summary>
        /// Always returns an info; its Url is null when the server gives no help link.
        /// </summary>
        public UrlInfo GetHelpUrl() => new UrlInfo(Fill(_urls?.HelpUrl), GetString("MainMenu_Help"));

        public UrlInfo[] GetResearchUrls() => Patterns(_urls?.ResearchPatterns).Select(e => ToUrlInfo(e)).ToArray();

        public UrlInfo[] GetFaradayUrls() => Patterns(_urls?.FaradayPatterns).Select(e => ToUrlInfo(e)).ToArray();

        /// <summary>
        /// {2} is the email address (empty unless the user agreed to share it; asked once on
        /// first use), {3} the MD5 of the logon user name in hex, {4} the UTC time in Unix seconds.
        /// </summary>
        public Func<UrlInfo>[] GetRecogniaUrls() =>
            Patterns(_urls?.RecogniaPatterns).Select(e => (Func<UrlInfo>)(() => ToUrlInfo(e, GetResearchArguments(IsRecogniaEmailShared())))).ToArray();

        /// <summary>
        /// Filled as the Recognia links, without the email address.
        /// </summary>
        public Func<UrlInfo>[] GetAutochartistUrls() =>
            Patterns(_urls?.AutochartistPatterns).Select(e => (Func<UrlInfo>)(() => ToUrlInfo(e, GetResearchArguments(false)))).ToArray();

        public virtual UrlInfo GetGettingStartedUrl() => new UrlInfo(Fill(_urls?.GettingStartedUrl), null);

        public UrlInfo GetMyAccountPiiUrl() => new UrlInfo(Fill(_urls?.MyAccountPiiUrl), null);

        /// <summary>
        /// Null when the server gives no complete widget pattern.
        /// </summary>
        public UrlInfo GetDmaWidgetUrl()
        {
            var pattern = _urls?.DmaWidgetPattern;
            return pattern == null || pattern.IsEmpty() ? null : ToUrlInfo(pattern);
        }

        public bool CanCreateUrl(UrlType urlType) => !string.IsNullOrEmpty(GetPattern(urlType));

        /// <summary>
        /// The account pages (funding, withdrawal, statements, details) share the account page
        /// pattern, with the page name ({2}) being the URL type's name. The title is the text of
        /// "&lt;type&gt;_Title".
        /// </summary>
        public UrlInfo CreateUrl(UrlType urlType)
        {
            var pattern = GetPattern(urlType);
            if (string.IsNullOrEmpty(pattern))
                _logger.Warning("No URL for {0}", urlType);

            var title = urlType == UrlType.AdvantageWeb && !string.IsNullOrEmpty(_urls?.AdvantageWebUrlTitle)
                ? _urls.AdvantageWebUrlTitle
                : GetString(urlType + TitleKeySuffix);
            return new UrlInfo(Fill(pattern, urlType.ToString()), title);
        }

        /// <summary>
        /// Takes the URL patterns of new server settings; null clears them.
        /// </summary>
        protected virtual void SetPatterns(Urls urls)
        {
            _urls = urls;
        }

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            SetPatterns(settings?.Urls);
            _eventAggregator.GetEvent<UrlsChangedEvent>().Publish(EventArgs.Empty);
        }

        private string GetPattern(UrlType urlType)
        {
            switch (urlType)
            {
                case UrlType.AdvantageWeb: return _urls?.AdvantageWebUrl;
                case UrlType.ChangePassword: return _urls?.ChangePasswordUrl;
                case UrlType.TermsAndConditions: return _urls?.TermsAndConditionsUrl;
                case UrlType.OnlineChat: return _urls?.OnlineChatUrl;
                case UrlType.TradeHistory: return _urls?.TradeHistoryPattern;
                case UrlType.TwoFactorAuthentication: return _urls?.TwoFactorAuthenticationPattern;
                case UrlType.AddLiveAcc: return _urls?.AddLiveAccUrl;
                case UrlType.Funding:
                case UrlType.UpdateDetails:
                case UrlType.ViewStatements:
                case UrlType.Withdrawal:
                    return _urls?.AccountPagePattern;
                default:
                    return null;
            }
        }

        private bool IsRecogniaEmailShared()
        {
            if (RecogniaSendEmail == null)
                RecogniaSendEmail = _interactionService.ShowConfirmationBoxForKey(RecogniaShareEmailConfirmKey);

            return RecogniaSendEmail == true;
        }

        private object[] GetResearchArguments(bool withEmail)
        {
            var email = withEmail ? _session.LogonClientAccount?.PersonalEmailAddress : null;
            var hash = _securityService.ComputeHashMd5(_session.LogOnUserName ?? string.Empty);
            var unixTime = (long)(_timeService.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return new object[] { email ?? string.Empty, string.Concat(hash.Select(b => b.ToString("x2"))), unixTime };
        }

        private UrlInfo ToUrlInfo(TitledUrlPattern pattern, params object[] args) =>
            new UrlInfo(Fill(pattern.Url, args), pattern.Title) { Icon = pattern.Icon };

        private static TitledUrlPattern[] Patterns(TitledUrlPattern[] patterns) => patterns ?? new TitledUrlPattern[0];

        private string Fill(string pattern, params object[] args) =>
            StringUtility.ProcessPattern(pattern, 0, new object[] { _session.SessionId, _session.LogOnUserName }.Concat(args).ToArray());

        private string GetString(string key) => _localizationRegistry.CurrentProvider?.GetString(key, true);
    }
}
