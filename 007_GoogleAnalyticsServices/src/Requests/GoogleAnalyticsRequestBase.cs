namespace GoogleAnalytics.Services.Requests
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Web;
    using IxneDor.Collections;
    using IxneDor.IO;
    using IxneDor.Logging;
    using SolnoTix.Services;
    using GoogleAnalytics.Services.Enums;
    using GoogleAnalytics.Services.Parameters;

    /// <summary>
    /// Base class for all Google Analytics communication.
    /// </summary>
    public abstract class GoogleAnalyticsRequestBase : ServerRequestBase<byte[], WebClient>
    {
        /// <summary>
        /// The application setting holding the address hits are posted to.
        /// </summary>
        public const string UrlSettingKey = "GoogleAnalyticsUrl";

        /// <summary>
        /// Gets the type of the hit.
        /// </summary>
        /// <value>
        /// The type of the hit.
        /// </value>
        protected abstract HitTypes HitType { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public List<Parameter> Data { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalyticsRequestBase"/> class.
        /// </summary>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <param name="commonParams">The common params.</param>
        protected GoogleAnalyticsRequestBase(ILogger loggerFacade, IEnumerable<Parameter> commonParams) : base(loggerFacade)
        {
            // Copies the common parameters into a list owned by this request, so the fields it
            // adds never reach the factory's shared array.
            Data = new List<Parameter>(commonParams);
        }

        /// <summary>
        /// Invokes the service.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <returns>Data from service</returns>
        protected override byte[] InvokeService(WebClient client)
        {
            // The hit type is added after the subclass fields, because subclasses append theirs
            // before calling this base method.
            Data.Add(new HitType(HitType));

            // A failed check returns an empty array instead of throwing, so an incomplete hit is
            // dropped after the warning.
            if (!ValidateData())
            {
                return new byte[] { };
            }

            // The address comes from the application settings; without it the hit is dropped.
            var googleAnalyticsUrl = ConfigurationManager.AppSettings[UrlSettingKey];
            if (string.IsNullOrEmpty(googleAnalyticsUrl))
            {
                Logger.Warning("Google Analytics address is not configured (" + UrlSettingKey + ").");
                return new byte[] { };
            }

            var values = new NameValueCollection();
            // Values are assigned by name, so a later parameter with the same name replaces an
            // earlier one.
            Data.ForEach(e => values[e.Name] = e.Value);

            // The logged URL is only a readable copy. The real send posts the same values as a
            // form.
            Logger.Trace("Sending Google Analytics:"
                + googleAnalyticsUrl
                + "?"
                + string.Join("&", values.AllKeys.Select(a => a + "=" + HttpUtility.UrlEncode(values[a]))));

            return client.UploadValues(googleAnalyticsUrl, values);
        }

        /// <summary>
        /// Creates the client.
        /// </summary>
        /// <returns>Client to invoke service</returns>
        protected override WebClient CreateClient()
        {
            return new WebClient();
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <returns></returns>
        private bool ValidateData()
        {
            // Collects the names of required parameters whose value is null or empty, for example
            // "an,cid".
            var errors = Data.Where(p => p.IsRequired && string.IsNullOrEmpty(p.Value)).Select(e => e.Name).ToArray();
            if (errors.Any())
            {
                Logger.Warning("Faild to send Google Analytics. Following parameters must be filled:"
                    + string.Join(",", errors));
            }

            return !errors.Any();
        }
    }
}
