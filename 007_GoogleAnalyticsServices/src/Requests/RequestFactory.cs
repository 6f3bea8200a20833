namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Linq;
    using IxneDor.Collections;
    using IxneDor.SystemEnvironment;
    using GALVENO.Services;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;
    using GALVENO.Services.SystemEnvironment;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Interfaces;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Factory for Google Analytics requests
    /// </summary>
    public class RequestFactory : IRequestFactory
    {
        /// <summary>
        /// The Google Tracking ID
        /// </summary>
        private const string TrackingId = "UA-00000000-0";
        
        /// <summary>
        /// The Google Analaytics protocol version
        /// </summary>
        private const string ProtocolVersion = "1";

        /// <summary>
        /// The default client identifier
        /// </summary>
        private const string DefaultClientId = "555";

        /// <summary>
        /// The logger
        /// </summary>
        private readonly IGoogleAnalyticsLogger _logger;
        
        /// <summary>
        /// The application information provider
        /// </summary>
        private readonly IBrandedAppInfoProvider _appInfoProvider;

        /// <summary>
        /// The localization registry
        /// </summary>
        private readonly ILocalizationRegistry _localizationRegistry;

        /// <summary>
        /// The environment service
        /// </summary>
        private readonly IEnvironmentService _environmentService;

        /// <summary>
        /// The permanent parameters
        /// </summary>
        private readonly Parameter[] _permanentParameters;

        /// <summary>
        /// Sets the client id.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestFactory" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="appInfoProvider">The application information provider.</param>
        /// <param name="localizationRegistry">The localization registry.</param>
        /// <param name="environmentService">The environment service.</param>
        public RequestFactory(IGoogleAnalyticsLogger logger, IBrandedAppInfoProvider appInfoProvider, ILocalizationRegistry localizationRegistry, IEnvironmentService environmentService)
        {
            _logger = logger;
            _appInfoProvider = appInfoProvider;
            _localizationRegistry = localizationRegistry;
            _environmentService = environmentService;

            // Built once: the title, version, protocol version and tracking id are read here and
            // shared by every request. Later changes to the app configuration are not picked up.
            _permanentParameters = GetPermanentParameters();
        }

        /// <summary>
        /// Gets the screen view request.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        /// <returns></returns>
        public ScreenViewRequest GetScreenViewRequest(string screenName)
        {
            // The screen name is set on the request and only turned into a parameter when the
            // request is sent.
            return new ScreenViewRequest(_logger, GetCommonParameters())
            {
                ScreenName = screenName
            };
        }

        /// <summary>
        /// Gets the event request.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="action">The action.</param>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        public EventRequest GetEventRequest(EventCategories category, string action, string label)
        {
            // A null label is allowed; EventRequest omits it. The action is checked only when the
            // request is sent.
            return new EventRequest(_logger, GetCommonParameters())
            {
                Category = category,  
                Action = action,
                Label = label
            };
        }

        /// <summary>
        /// Gets the exception request.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        public ExceptionRequest GetExceptionRequest(string description)
        {
            return new ExceptionRequest(_logger, GetCommonParameters())
            {
                Description = description
            };
        }

        /// <summary>
        /// Gets the timing request.
        /// </summary>
        /// <param name="timing">Event name</param>
        /// <param name="miliseconds">timing in miliseconds</param>
        /// <returns>Request to track timing</returns>
        public TimingRequest GetTimingRequest(object timing, long miliseconds)
        {
            // The timing name and duration become required fields when the request is sent.
            return new TimingRequest(_logger, GetCommonParameters())
            {
                Timing = timing,
                Milliseconds = miliseconds
            };
        }

        /// <summary>
        /// Gets the log in request (Session start).
        /// </summary>
        /// <param name="system">The category.</param>
        /// <returns></returns>
        public EventRequest GetLogInRequest(EventCategories system)
        {
            // The category argument is not used: login is always filed under System, with the
            // Login action and no label.
            var request = GetEventRequest(EventCategories.System, SolnoTix.Services.Enums.EventActions.Login.ToString(), null);
            
            // Added to Data while building, so it comes before the event fields that EventRequest
            // appends when sending.
            request.Data.Add(new SessionControl(true));

            // Keeps frameworks with major version 4 or higher, reduced to major.minor and
            // de-duplicated; for example, 4.0, 4.5 and 4.5 give "4.0, 4.5".
            var frameworksVersions = _environmentService.Environment.FrameworksVersions.Where(x => x.VersionObject.Major >= 4).Select(x => string.Format("{0}.{1}", x.VersionObject.Major, x.VersionObject.Minor)).Distinct();
            request.Data.Add(new NetVersion(string.Join(", ", frameworksVersions)));

            var operatingSystem = _environmentService.Environment.OSVersion;
            // The Windows version, architecture and service pack are joined by single spaces.
            request.Data.Add(new OperatingSystem(string.Format("{0} {1} {2}", operatingSystem.WindowsVersion, operatingSystem.Architecture, operatingSystem.ServicePack)));

            return request;
        }

        /// <summary>
        /// Gets the log out request (Session end).
        /// </summary>
        /// <param name="system">The category.</param>
        /// <returns></returns>
        public EventRequest GetLogOutRequest(EventCategories system)
        {
            // The category argument is not used here either; logout is always filed under System,
            // with the Logout action.
            var request = GetEventRequest(EventCategories.System, SolnoTix.Services.Enums.EventActions.Logout.ToString(), null);

            request.Data.Add(new SessionControl(false));

            return request;
        }

        /// <summary>
        /// Gets the common parameters.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Parameter> GetCommonParameters()
        {
            // Client id, language and screen resolution are evaluated for each request, so a login
            // or a language change between hits is reflected. With no client id set, the default
            // id is used.
            return _permanentParameters.Concat(new Parameter[]
                {
                    new ClientId(string.IsNullOrEmpty(ClientId) ? DefaultClientId : ClientId),
                    new UserLanguage(_localizationRegistry.CurrentProvider.Language.ToString()),
                    new ScreenResolution()
                });
        }

        /// <summary>
        /// Gets the permanent parameters.
        /// </summary>
        /// <returns></returns>
        private Parameter[] GetPermanentParameters()
        {
            // Order affects only the order of fields in the logged URL, not what is sent.
            return new Parameter[]
                {
                    new ApplicationName(_appInfoProvider.Configuration.Title), 
                    new ApplicationVersion(_appInfoProvider.FullVersionText), 
                    new ProtocolVersion(ProtocolVersion),
                    new TrackingId(TrackingId), 
                };
        }
    }
}
