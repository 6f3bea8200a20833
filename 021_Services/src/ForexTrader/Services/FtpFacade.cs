namespace ForexTrader.Services
{
    using System;

    using ForexTrader.Services.Data;
    using ForexTrader.Services.Requests;

    using IxneDor.Logging;

    using LightInject;

    using SolnoTix.Services;
    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Queues.Requests;

    /// <summary>
    ///     Turns the research and Autochartist calls into their requests and queues them on the trading API
    ///     queue; results and errors come back through the callbacks.
    /// </summary>
    public class FtpFacade : IFtpFacade
    {
        private readonly ILogger _logger;
        private readonly IRequestQueue _queue;

        /// <summary>
        ///     Initializes the facade with the logger of its requests and the queue that runs them.
        /// </summary>
        public FtpFacade(ILogger logger, [Inject("PellaLixRequestQueue")] IRequestQueue queue)
        {
            _logger = logger;
            _queue = queue;
        }

        /// <summary>
        ///     Not supported: the research service's tweets take a language, which this call does not give.
        /// </summary>
        public void GetTweets(Action<ResearchServiceReference.TweetsEntity[]> onResult, Action<ErrorDTO> onError)
        {
            throw new NotSupportedException("No request reads the research service's tweets.");
        }

        /// <summary>
        ///     Gets the chart patterns from the Autochartist API.
        /// </summary>
        public void GetChartPatterns(Action<AutochartistAPIChartPatternResult[]> onResult, Action<ErrorDTO> onError)
        {
            Enqueue(new GetChartPatternsRequest(_logger) { OnResult = onResult, OnError = onError });
        }

        /// <summary>
        ///     Gets the trade ideas from the Autochartist API.
        /// </summary>
        public void GetTradeIdeas(Action<AutochartistAPITradeIdeasResult[]> onResult, Action<ErrorDTO> onError)
        {
            Enqueue(new GetTradeIdeasRequest(_logger) { OnResult = onResult, OnError = onError });
        }

        /// <summary>
        ///     Gets the auto chart session from the research service.
        /// </summary>
        public void GetAutoChartSession(Action<ResearchServiceReference.AutoCharting> onResult, Action<ErrorDTO> onError)
        {
            Enqueue(new GetAutoChartSessionRequest(_logger) { OnResult = onResult, OnError = onError });
        }

        /// <summary>
        ///     Gets the economic calendar events from the start date to the end of the end date.
        /// </summary>
        public void GetEconomicCalendarForPeriod(DateTime startDate, DateTime endDate, Action<EconomicCalendarData[]> onResult, Action<ErrorDTO> onError)
        {
            Enqueue(new GetEconomicCalendarForPeriodRequests(_logger)
                    {
                        StartTime = startDate,
                        EndTime = endDate,
                        OnResult = onResult,
                        OnError = onError
                    });
        }

        /// <summary>
        ///     Gets the technical analysis from the research service.
        /// </summary>
        public void GetTechnicalAnalysis(Action<ResearchServiceReference.TechnicalAnalysis[]> onResult, Action<ErrorDTO> onError)
        {
            Enqueue(new GetTechnicalAnalysisRequest(_logger) { OnResult = onResult, OnError = onError });
        }

        /// <summary>
        ///     Not supported: the authentication service takes a user and password, which this call does not give.
        /// </summary>
        public void AuthenticateWithDetails(Action<bool> onResult, Action<ErrorDTO> onError)
        {
            throw new NotSupportedException("No request authenticates with the research service.");
        }

        private void Enqueue(RequestBase request)
        {
            _queue.Enqueue(request, RequestPriority.Low);
        }
    }
}
