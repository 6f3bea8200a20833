/*
 * Gives callers asynchronous access to news headlines, market news and single stories. Each public
 * method packs its arguments and the caller's result and error callbacks into a request object and
 * passes it to Enqueue. Enqueue checks the shared Authenticator token first. When the token is
 * missing or expired, a token request is queued instead, and the original request follows only
 * after that token has been stored, so news calls run after a token exists. Nothing is returned
 * directly; results and errors arrive through the callbacks.
 */
using System;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using LightInject;
using Calleria.Services.NewsServiceReference;
using Calleria.Services.Requests;
using Calleria.Services.TokenManagementServiceReference;

namespace Calleria.Services
{
    public interface ICalleriaFacade
    {
        void GetNews(int maxCount, string filter, string cultureCode, System.Action<HeadlineMLTypeHL[]> onResult, System.Action<ErrorDTO> onError);
        void GetMarketNews(int maxCount, string underlyingRicCode, string newsUnderlyingOverrideType, string newsUnderlyingOverrideCode, string cultureCode, System.Action<HeadlineMLTypeHL[]> onResult, System.Action<ErrorDTO> onError);
        void GetNewsDetails(string storyId, System.Action<HeadlineMLTypeHL> onResult, System.Action<ErrorDTO> onError);
    }

    public class CalleriaFacade : ICalleriaFacade
    {
        private readonly ILogger _logger;
        private readonly IRequestQueue _queue;

        /// <summary>
        /// The Inject attribute selects a named IRequestQueue registration rather than the default
        /// one.
        /// </summary>
        public CalleriaFacade(ILogger logger, [Inject("PellaLixRequestQueue")]IRequestQueue queue)
        {
            _logger = logger;
            _queue = queue;
        }

        public void GetNews(int maxCount, string filter, string cultureCode, Action<HeadlineMLTypeHL[]> onResult, Action<ErrorDTO> onError)
        {
            var request = new GetNewsRequest(_logger)
            {
                MaxCount = maxCount,
                CultureCode = cultureCode,
                Filter = filter,
                OnResult = onResult,
                OnError = onError
            };
            
            Enqueue(request);
        }

        public void GetMarketNews(int maxCount, string underlyingRicCode, string newsUnderlyingOverrideType, string newsUnderlyingOverrideCode, string cultureCode, Action<HeadlineMLTypeHL[]> onResult, Action<ErrorDTO> onError)
        {
            var request = new GetMarketNewsRequest(_logger)
                       {
                           MaxCount = maxCount,
                           CultureCode = cultureCode,
                           NewsUnderlyingOverrideCode = newsUnderlyingOverrideCode,
                           NewsUnderlyingOverrideType = newsUnderlyingOverrideType,
                           UnderlyingRicCode = underlyingRicCode,
                           OnResult = onResult,
                           OnError = onError
                       };

            Enqueue(request);
        }

        public void GetNewsDetails(string storyId, Action<HeadlineMLTypeHL> onResult, Action<ErrorDTO> onError)
        {
            var request = new GetNewsDetailsRequest(_logger)
                      {
                          StoryId = storyId,
                          OnResult = onResult,
                          OnError = onError
                      };

            Enqueue(request);
        }

        /// <summary>
        /// Holds the request back while the token is expired and is re-entered from
        /// CreateServiceToken once a token is set, so the IsExpired check runs again before the
        /// request reaches the queue.
        /// </summary>
        private void Enqueue(RequestBase request)
        {
            if (Authenticator.IsExpired)
            {
                CreateServiceToken(request);
                return;
            }

            _queue.Enqueue(request, RequestPriority.High);
        }

        private void CreateServiceToken(RequestBase request)
        {
            var createServiceTokenRequest = new CreateServiceTokenRequest(_logger)
                                                {
                                                    OnResult = response =>
                                                                   {
                                                                       // SetToken ignores a null response, so in that case
                                                                       // the re-entered Enqueue still sees an expired token
                                                                       // and queues another token request.
                                                                       Authenticator.SetToken(response);
                                                                       Enqueue(request);
                                                                   },
                                                    OnError = request.OnError
                                                };

            _queue.Enqueue(createServiceTokenRequest, RequestPriority.High);
        }
    }
}
