namespace GoogleAnalytics.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Threading.Tasks;

    using GALVENO.Services;

    /// <summary>
    /// Posts a form-encoded hit to the collect endpoint and returns the upload task.
    /// </summary>
    public class GoogleAnalyticsClient : IGoogleAnalyticsClient
    {
        internal const string GoogleAnalyticsUrl = "https://google-analytics.com/collect";
        private readonly Func<IWebClient> _factoryWebClient;

        public GoogleAnalyticsClient(Func<IWebClient> factoryWebClient)
        {
            _factoryWebClient = factoryWebClient;
        }

        /// <summary>
        /// The web client is disposed when the method returns, while the returned upload task may
        /// still be running.
        /// </summary>
        public Task<byte[]> SendAnalyticsAsync(NameValueCollection collection)
        {            
            using (var webClient = _factoryWebClient())
            {
                return ExceptionWrappingBehavior.WithExceptionWrapping(webClient.UploadValuesTask(GoogleAnalyticsUrl, collection));
            }
        }
    }
}
