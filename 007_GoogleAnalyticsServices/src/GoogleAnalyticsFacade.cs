namespace GoogleAnalytics.Services
{
    using System;
    using IxneDor.Logging;
    using GALVENO.Services.Logging;
    using GALVENO.Services.SystemEnvironment;
    using GALVENO.UI.Core;
    using SolnoTix.Services;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Queues.Requests;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Requests;
    using LightInject;

    /// <summary>
    /// This class is facade that send queries to Google Analytics via <seealso cref="IRequestQueue"/>.
    /// </summary>
    public class GoogleAnalyticsFacade : IGoogleAnalyticsFacade
    {
        private readonly IRequestQueue _queue;
        private readonly IRequestFactory _requestFactory;
        private readonly IGoogleAnalyticsLogger _logger;
        private readonly ILoggerService _loggerService;
        private readonly IEnvironmentService _environmentService;

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalyticsFacade"/> class.
        /// </summary>
        /// <param name="queue">The queue.</param>
        /// <param name="requestFactory">The request factory.</param>
        /// <param name="logger">The Google logger.</param>
        /// <param name="loggerService">The logger service.</param>
        /// <param name="environmentService">The environment service.</param>
        public GoogleAnalyticsFacade([Inject("PellaLixRequestQueue")] IRequestQueue queue, IRequestFactory requestFactory,
            IGoogleAnalyticsLogger logger, ILoggerService loggerService, IEnvironmentService environmentService)
        {
            _queue = queue;
            _requestFactory = requestFactory;
            _logger = logger;
            _loggerService = loggerService;
            _environmentService = environmentService;

            // Runs after every field is assigned, because the appender receives this instance and
            // can start routing logged exceptions through it as soon as it is wired.
            InitExceptionAppender();
        }

        /// <summary>
        /// Tracks the view.
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        public void TrackView(ViewType viewType)
        {
            // The view type's Name becomes the screen name; a null name still sends the hit,
            // because the screen name is optional.
            Enqueue(_requestFactory.GetScreenViewRequest(viewType.Name));
        }

        /// <summary>
        /// Starts the session.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        public void StartSession(string userName)
        {
            _logger.Trace("SESSION STARTED");
            // The hash of the user name becomes the client id for every later hit until EndSession
            // clears it. A null user name throws here, before the login hit is queued.
            _requestFactory.ClientId = userName.GetHashCode().ToString();
            Enqueue(_requestFactory.GetLogInRequest(EventCategories.System));
        }

        /// <summary>
        /// Ends the session.
        /// </summary>
        public void EndSession()
        {
            // The logout hit is built before the client id is cleared, so it still carries the
            // session's id. Swapping these two lines would file it under the default id instead.
            Enqueue(_requestFactory.GetLogOutRequest(EventCategories.System));
            _requestFactory.ClientId = null;
            _logger.Trace("SESSION FINISHED");
        }

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="label">The label.</param>
        public void TrackEvent(EventActions action, string label)
        {
            // User actions send the enum name of the action as the event action and the label as
            // the event label.
            TrackEvent(EventCategories.UserAction, action.ToString(), label);
        }

        /// <summary>
        /// Tracks the trading.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="origin">The origin.</param>
        public void TrackTrading(TradingEventAction action, string origin)
        {
            // Trading events send the origin as the event label.
            TrackEvent(EventCategories.Trading, action.ToString(), origin);
        }

        /// <summary>
        /// Tracks the exception.
        /// </summary>
        /// <param name="message">The description.</param>
        /// <param name="isFatal">Whether the exception was fatal.</param>
        public void TrackException(string message, bool isFatal)
        {
            var request = _requestFactory.GetExceptionRequest(message);
            request.IsFatal = isFatal;
            Enqueue(request);
        }

        /// <summary>
        /// Tracking timing events.
        /// </summary>
        /// <param name="timing">Event name</param>
        /// <param name="timingCategory">The kind of counter, sent as the timing category.</param>
        /// <param name="miliseconds">timing in miliseconds</param>
        public void TrackTiming(object timing, PerformanceCounterType timingCategory, long miliseconds)
        {
            var request = _requestFactory.GetTimingRequest(timing, miliseconds);
            request.Category = timingCategory.Name;
            Enqueue(request);
        }

        /// <summary>
        /// Enqueues the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        private void Enqueue(IRequest request)
        {
            // Every analytics hit goes in at low priority, so it waits behind higher-priority
            // requests in the shared queue.
            _queue.Enqueue(request, RequestPriority.Low);
        }

        /// <summary>
        /// Inits the exception appender.
        /// </summary>
        private void InitExceptionAppender()
        {
            // The appender is found by name in the logging configuration. If it is missing or of
            // another type, only a warning is written: logged exceptions are not forwarded, but
            // the facade still works.
            var appender = _loggerService.GetAppender("GoogleAnalyticsExceptions") as GoogleAnalyticsAppender;
            if (appender != null)
            {
                appender.GoogleAnalyticsFacade = this;
            }
            else
            {
                _logger.Warning("GoogleAnalyticsExceptions appender is epsent in config file.");
            }
        }

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="action">The action.</param>
        /// <param name="origin">The origin.</param>
        private void TrackEvent(EventCategories category, string action, string origin = null)
        {
            // An empty action is not rejected here; EventAction throws later, when the queued
            // request is sent.
            Enqueue(_requestFactory.GetEventRequest(category, action, origin));
        }
    }
}
