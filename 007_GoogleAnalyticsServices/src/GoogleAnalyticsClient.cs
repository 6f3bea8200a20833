/*
 * Posts a hit's name-value pairs to the address read from the application settings, using a web
 * client obtained from the injected factory. A missing address comes back as a faulted task rather
 * than a thrown exception. Both that task and the upload task pass through the exception-wrapping
 * helper before they are returned.
 */
namespace GoogleAnalytics.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Threading.Tasks;

    using GALVENO.Services;

    public class GoogleAnalyticsClient : IGoogleAnalyticsClient
    {
        /// <summary>
        /// The application setting holding the address hits are posted to.
        /// </summary>
        public const string UrlSettingKey = "GoogleAnalyticsUrl";

        /// <summary>
        /// Invoked once per send, and the instance it returns is disposed by the using block in
        /// SendAnalyticsAsync.
        /// </summary>
        private readonly Func<IWebClient> _factoryWebClient;

        public GoogleAnalyticsClient(Func<IWebClient> factoryWebClient)
        {
            _factoryWebClient = factoryWebClient;
        }

        public Task<byte[]> SendAnalyticsAsync(NameValueCollection collection)
        {
            // The address comes from the application settings; without it the send fails.
            var googleAnalyticsUrl = ConfigurationManager.AppSettings[UrlSettingKey];
            if (string.IsNullOrEmpty(googleAnalyticsUrl))
            {
                return ExceptionWrappingBehavior.WithExceptionWrapping(Task.FromException<byte[]>(
                    new InvalidOperationException("Google Analytics address is not configured (" + UrlSettingKey + ").")));
            }

            using (var webClient = _factoryWebClient())
            {
                return ExceptionWrappingBehavior.WithExceptionWrapping(webClient.UploadValuesTask(googleAnalyticsUrl, collection));
            }
        }
    }
}
