/*
 * Builds the request objects that the facade queues. Each request starts with a copy of the common
 * parameters: four fixed ones computed once in the constructor, plus the client id, user language
 * and screen resolution, which are evaluated again for every request. Because of this, changing
 * the client id affects only requests built afterwards. Request-specific values are set as
 * properties on the returned object and become parameters only when the request is sent. Login and
 * logout requests are the exception: their session and environment parameters are added here at
 * build time.
 */
namespace GoogleAnalytics.Services.Obsolete
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using IxneDor.SystemEnvironment;
    using GALVENO.Services.SystemEnvironment;

    using SolnoTix.Services;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Performance;

    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using GoogleAnalytics.Services.Obsolete.Requests;

    using EventCategory = GoogleAnalytics.Services.Enums.EventCategory;

    public class RequestFactory : IRequestFactory
    {
        private const string TrackingId = "UA-XXXXXXXX-X";
        private const string ProtocolVersion = "1";
        /// <summary>
        /// Used as the client id whenever none has been set, or after it is cleared on logout.
        /// </summary>
        private const string DefaultClientId = "555";

        private readonly IGoogleAnalyticsLogger _logger;
        private readonly IBrandedApplication _application;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IEnvironmentService _environmentService;

        /// <summary>
        /// Holds the application name, application version, protocol version and tracking id. It is
        /// built once in the constructor, so a later change to the application title or version is
        /// not picked up.
        /// </summary>
        private readonly Parameter[] _permanentParameters;

        /// <summary>
        /// Set by the facade around login and logout; a null or empty value means DefaultClientId
        /// is sent instead.
        /// </summary>
        private string _clientId;

        public RequestFactory(
            IGoogleAnalyticsLogger logger, 
            IBrandedApplication application, 
            ILocalizationRegistry localizationRegistry, 
            IEnvironmentService environmentService)
        {
            _logger = logger;
            _application = application;
            _localizationRegistry = localizationRegistry;
            _environmentService = environmentService;
            // Must run after _application is assigned, because the permanent parameters read the
            // application title and version.
            _permanentParameters = GetPermanentParameters();
        }

        public ScreenViewRequest GetScreenViewRequest(string screenName)
        {
            return new ScreenViewRequest(_logger, GetCommonParameters())
            {
                ScreenName = screenName
            };
        }

        public EventRequest GetEventRequest(EventCategory category, string action, string label)
        {
            return new EventRequest(
                _logger, 
                GetCommonParameters())
            {
                Category = category, 
                Action = action,
                Label = label
            };
        }

        public ExceptionRequest GetExceptionRequest(string description, bool isFatal)
        {
            return new ExceptionRequest(
                _logger, 
                GetCommonParameters())
            {
                Description = description, 
                IsFatal = isFatal
            };
        }

        public TimingRequest GetTimingRequest(object timing, object timingCategory, long milliseconds)
        {
            return new TimingRequest(_logger, GetCommonParameters())
            {
                Timing = timing, 
                Milliseconds = milliseconds, 
                TimingCategory = timingCategory
            };
        }

        /// <summary>
        /// Affects only requests built after this call, since each request copies the common
        /// parameters when it is created.
        /// </summary>
        public void SetClientId(string clientId)
        {
            _clientId = clientId;
        }

        public EventRequest GetLogInRequest(EventCategory system)
        {
            // The request already holds its common parameters, so the session and environment
            // values below are appended after them in Data.
            var request = GetEventRequest(EventCategory.System, EventActions.LogIn.ToString(), null);

            request.Data.Add(new SessionControl(true));

            // Distinct removes repeated framework versions, so each one appears only once in the
            // comma-separated list.
            var distinctFrameworksVersions = _environmentService.Environment.FrameworksVersions.Distinct();

            request.Data.Add(new NetVersion(string.Join(", ", distinctFrameworksVersions)));

            OperatingSystemInfo operatingSystem = _environmentService.Environment.OSVersion;

            // Three values separated by single spaces, sent in the cd1 slot.
            string operatingSystemString = string.Format("{0} {1} {2}", operatingSystem.WindowsVersion, operatingSystem.Architecture, operatingSystem.ServicePack);

            request.Data.Add(new ProtocolParameters.OperatingSystem(operatingSystemString));

            return request;
        }

        public EventRequest GetLogOutRequest(EventCategory system)
        {
            // Adds sc=end so the logout hit closes the session that the login request opened with
            // sc=start.
            var request = GetEventRequest(EventCategory.System, EventActions.LogOut.ToString(), null);
            request.Data.Add(new SessionControl(false));
            return request;
        }

        private IEnumerable<Parameter> GetCommonParameters()
        {
            // Evaluated on every call: the client id falls back to DefaultClientId when unset, and
            // a new ScreenResolution reads the screen at that moment. Concat is lazy, but each
            // request constructor copies the sequence into its own list right away.
            return _permanentParameters.Concat(new ClientId(string.IsNullOrEmpty(_clientId) ? DefaultClientId : _clientId),
                new UserLanguage(_localizationRegistry.CurrentProvider.Language.ToString()),
                new ScreenResolution()
            );
        }

        private Parameter[] GetPermanentParameters()
        {
            return new Parameter[]
                   {
                       new ApplicationName(_application.Configuration.Title), 
                       new ApplicationVersion(_application.FullVersionText), 
                       new ProtocolVersion(ProtocolVersion), 
                       new TrackingId(TrackingId)
                   };
        }
    }
}
