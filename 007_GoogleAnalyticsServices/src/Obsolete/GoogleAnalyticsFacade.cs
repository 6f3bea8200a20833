/*
 * Each public call builds a request through the request factory and puts it on the named request
 * queue at normal priority for the queue to process. The session calls also set the client id on
 * the factory, and the requests built afterwards carry that id. Constructing the facade attaches
 * it to the GoogleAnalyticsExceptions appender, so exceptions logged from then on become exception
 * hits.
 */
namespace GoogleAnalytics.Services.Obsolete
{
    using GALVENO.Services;
    using GALVENO.Services.Logging;
    using GALVENO.UI.Core;

    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Queues.Requests;

    using LightInject;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Obsolete.Requests;

    public class GoogleAnalyticsFacade : IGoogleAnalyticsFacade
    {
        private readonly IRequestQueue _queue;
        private readonly IRequestFactory _requestFactory;
        private readonly IGoogleAnalyticsLogger _logger;
        private readonly ILoggerService _loggerService;

        /// <summary>
        /// The queue is injected by service name, so this facade shares that named queue with
        /// whatever else resolves it.
        /// </summary>
        public GoogleAnalyticsFacade(
            [Inject("PellaLixRequestQueue")] IRequestQueue queue, 
            IRequestFactory requestFactory, 
            IGoogleAnalyticsLogger logger, 
            ILoggerService loggerService)
        {
            _queue = queue;
            _requestFactory = requestFactory;
            _logger = logger;
            _loggerService = loggerService;

            // Runs in the constructor, so exception tracking starts as soon as the facade exists.
            InitExceptionAppender();
        }

        public void TrackView(ViewType viewType)
        {
            Enqueue(_requestFactory.GetScreenViewRequest(viewType.Name));
        }

        public void StartSession(string userName)
        {
            _logger.Trace("SESSION STARTED");
            // Set before the login request is built, because the factory reads the client id when
            // it assembles the common parameters of each new request.
            _requestFactory.SetClientId(userName.GetHashCode().ToString());
            Enqueue(_requestFactory.GetLogInRequest(EventCategory.System));
        }

        public void EndSession()
        {
            Enqueue(_requestFactory.GetLogOutRequest(EventCategory.System));
            // Cleared only after the logout request is built, so logout still carries the user's
            // id and later hits use the factory's default id.
            _requestFactory.SetClientId(null);
            _logger.Trace("SESSION FINISHED");
        }

        public void TrackEvent(EventActions action, string label)
        {
            // Public events are filed under the UserAction category and trading events under
            // Trading, with the enum name as the action.
            TrackEvent(EventCategory.UserAction, action.ToString(), label);
        }

        public void TrackTrading(TradingEventAction action, string origin)
        {
            TrackEvent(EventCategory.Trading, action.ToString(), origin);
        }

        public void TrackException(string message, bool isFatal)
        {
            Enqueue(_requestFactory.GetExceptionRequest(message, isFatal));
        }

        public void TrackTiming(object timing, PerformanceCounterType timingCategory, long milliseconds)
        {
            Enqueue(_requestFactory.GetTimingRequest(timing, timingCategory, milliseconds));
        }

        private void Enqueue(IRequest request)
        {
            _queue.Enqueue(request, RequestPriority.Normal);
        }

        private void InitExceptionAppender()
        {
            // Finds the appender by name in the logging configuration. If it is missing or of
            // another type, the as cast yields null and only a warning is logged.
            var googleAnalyticsAppender = _loggerService.GetAppender("GoogleAnalyticsExceptions") as GoogleAnalyticsAppender;

            if (googleAnalyticsAppender != null)
            {
                googleAnalyticsAppender.GoogleAnalyticsFacade = this;
            }
            else
            {
                _logger.Warning("GoogleAnalyticsExceptions appender is epsent in config file.");
            }
        }

        private void TrackEvent(EventCategory category, string action, string origin = null)
        {
            Enqueue(_requestFactory.GetEventRequest(category, action, origin));
        }
    }
}
