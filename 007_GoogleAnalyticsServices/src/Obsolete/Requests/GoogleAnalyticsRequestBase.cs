/*
 * The base of the queued requests. When the request base calls InvokeService, it appends the hit
 * type, checks the required values, flattens the parameter list into form fields and posts them to
 * the fixed collect address. Subclasses add their own parameters first and then call this method.
 * CreateClient supplies the web client used for the post.
 */
namespace GoogleAnalytics.Services.Obsolete.Requests
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Web;

    using SolnoTix.Services;

    using GALVENO.Services;

    using GoogleAnalytics.Services.Enums;

    using IxneDor.Logging;
    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using HitType = GoogleAnalytics.Services.Enums.HitType;

    public abstract class GoogleAnalyticsRequestBase : ServerRequestBase<byte[], IWebClient>
    {
        private const string GoogleAnalyticsUrl = "https://ssl.google-analytics.com/collect";

        protected GoogleAnalyticsRequestBase(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade)
        {
            // Copies the common parameters, so anything added later stays private to this request.
            Data = new List<Parameter>(commonParams);
        }

        public List<Parameter> Data { get; private set; }

        protected abstract HitType HitType { get; }

        protected override byte[] InvokeService(IWebClient client)
        {
            Data.Add(new ProtocolParameters.HitType(HitType));

            if (!ValidateData())
            {
                // An empty array stands for a skipped send; ValidateData has already logged which
                // names were missing.
                return new byte[0];
            }

            var collection = new NameValueCollection();

            // Keyed by name, so a later parameter with the same name overwrites an earlier one.
            Data.ForEach(e => collection[e.Name] = e.Value);

            // Logs the whole hit as a URL-encoded query string for tracing; the post itself sends
            // the collection as form values.
            Logger.Trace("Sending Google Analytics:" + GoogleAnalyticsUrl + "?" + string.Join("&", collection.AllKeys.Select(a => a + "=" + HttpUtility.UrlEncode(collection[a]))));

            var result = client.UploadValues(GoogleAnalyticsUrl, collection);
            return result;
        }

        protected override IWebClient CreateClient()
        {
            return new WebClient();
        }

        private bool ValidateData()
        {
            // Collects the name of every required parameter whose value is null or empty.
            var requiredParamsNamesNotPresented = Data.Where(p => p.IsRequired && string.IsNullOrEmpty(p.Value)).Select(e => e.Name).ToArray();

            if (requiredParamsNamesNotPresented.Any())
            {
                Logger.Warning("Faild to send Google Analytics. Following parameters must be filled:" + string.Join(",", requiredParamsNamesNotPresented));
            }

            return !requiredParamsNamesNotPresented.Any();
        }
    }
}
