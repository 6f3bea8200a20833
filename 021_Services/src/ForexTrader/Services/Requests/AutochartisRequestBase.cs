using System;
using System.Configuration;
using System.Net;
using System.Xml.Serialization;
using IxneDor.Logging;
using SolnoTix.Services;

namespace ForexTrader.Services.Requests
{
    /// <summary>
    /// Base of the requests to the Autochartist API: the request's query string is sent to the address
    /// that the application settings give under <see cref="UrlSettingKey"/>, and the XML answer is read.
    /// </summary>
    public abstract class AutochartisRequestBase<T> : RequestBase<T>
    {
        /// <summary>
        /// The application setting holding the address of the Autochartist API.
        /// </summary>
        public const string UrlSettingKey = "AutochartistApiUrl";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AutochartistAPI));

        /// <summary>
        /// Initializes the request with its logger.
        /// </summary>
        protected AutochartisRequestBase(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Gets the query string of the request.
        /// </summary>
        protected abstract string Request { get; }

        /// <summary>
        /// Sends the request to the configured address and reads the answer.
        /// </summary>
        protected AutochartistAPI GetData()
        {
            var url = ConfigurationManager.AppSettings[UrlSettingKey];
            if (string.IsNullOrEmpty(url))
            {
                throw new InvalidOperationException("The address of the Autochartist API is not configured (" + UrlSettingKey + ").");
            }

            var builder = new UriBuilder(url) { Query = this.Request };
            using (var client = new WebClient())
            using (var stream = client.OpenRead(builder.Uri))
            {
                return (AutochartistAPI)Serializer.Deserialize(stream);
            }
        }
    }
}
