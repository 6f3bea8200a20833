/*
 * Base for REST clients that send JSON POST and GET requests to the current server's RestApiUrl
 * under /TradingApi/. Each request can either block and return the deserialized result, or run
 * asynchronously with success and error callbacks. Every call creates its own WebClient and
 * records its start time. When the call finishes, the request, response, method, URI, both times
 * and any error go to Log, which passes a MessageExchangeLogData to the request logger. Subclasses
 * can change the query through BuildQuery and the logging by overriding Log.
 */
using System;
using System.Net;
using SolnoTix.Services.DataObjects;
using Newtonsoft.Json;

namespace SolnoTix.Services.Server.Clients
{
    public class MessageExchangeLogData
    {
        public string Method { get; set; }

        public Uri Uri { get; set; }

        public DateTime RequestDate { get; set; }

        public DateTime ResponseDate { get; set; }

        public string Request { get; set; }

        public string Response { get; set; }

        public Exception Exception { get; set; }

        /// <summary>
        /// Serializes every property, the exception included, to JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ServiceClientBase
    {
        private const string PostMethod = "POST";
        private const string GetMethod = "GET";

        private readonly IServerRegistry _serverRegistry;
        private readonly IRequestLogger _requestLogger;

        public string ServerUrl
        {
            get
            {
                // The URL is read on each request, so a server change in the registry applies from
                // the next call.
                return _serverRegistry.CurrentServer.RestApiUrl;
            }
        }

        protected ServiceClientBase(IRequestLogger requestLogger,
            IServerRegistry serverRegistry)
        {
            _requestLogger = requestLogger;
            _serverRegistry = serverRegistry;
        }

        protected void SendPostRequest<T>(string relativeUrl, object request, Action<T> onSuccess, Action<ErrorDTO> onError, string query = null)
        {
            // Deserialization of e.Result happens inside the completion handler of the raw
            // overload, so it runs only when no error was reported.
            SendPostRequest(relativeUrl, request, e => onSuccess.Invoke(JsonConvert.DeserializeObject<T>(e.Result)), onError, query);
        }

        protected void SendPostRequest(string relativeUrl, object request, Action<UploadStringCompletedEventArgs> onSuccess, Action<ErrorDTO> onError, string query = null)
        {
            var webClient = new WebClient();
            webClient.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
            Uri uri = BuildUri(relativeUrl, query);
            // A null request is sent as an empty body here. The blocking overload below serializes
            // null instead, which Json.NET writes as "null".
            string requestString = request == null ? string.Empty : JsonConvert.SerializeObject(request);
            DateTime date = DateTime.Now;

            webClient.UploadStringCompleted += (sender, e) =>
                {
                    // On error the response is logged as null, because reading e.Result throws
                    // when Error is set. Logging comes before the callbacks, so the exchange is
                    // recorded even if a callback throws.
                    Log(requestString, e.Error == null ? e.Result : null, PostMethod, uri, date, DateTime.Now, e.Error);

                    if (e.Error == null)
                    {
                        onSuccess.Invoke(e);
                        return;
                    }

                    // A failure reaches the caller only through onError, wrapped in an ErrorDTO;
                    // onSuccess is not called.
                    onError.Invoke(new ErrorDTO { Exception = e.Error });
                };

            webClient.UploadStringAsync(uri, PostMethod, requestString);
        }

        protected T SendPostRequest<T>(string relativeUrl, object request, string query = null)
        {
            var webClient = new WebClient();
            webClient.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
            Uri uri = BuildUri(relativeUrl, query);
            string requestString = JsonConvert.SerializeObject(request);
            DateTime date = DateTime.Now;

            try
            {
                string response = webClient.UploadString(uri, PostMethod, requestString);
                // The exchange is logged as successful before deserializing. A JSON error on the
                // next line therefore reaches the caller after a success entry has been written.
                Log(requestString, response, PostMethod, uri, date, DateTime.Now);
                return JsonConvert.DeserializeObject<T>(response);
            }
            catch (WebException exception)
            {
                Log(requestString, null, PostMethod, uri, date, DateTime.Now, exception);
                // Only WebException is logged as failed; a bare throw keeps its original stack
                // trace.
                throw;
            }
        }

        protected void SendGetRequest<T>(string relativeUrl, Action<T> onSuccess, Action<ErrorDTO> onError, string query = null)
        {
            var webClient = new WebClient();
            Uri uri = BuildUri(relativeUrl, query);
            DateTime date = DateTime.Now;


            webClient.DownloadStringCompleted += (sender, e) =>
                {
                    // This follows the same pattern as the POST handler: log first, with no
                    // request body and no response on error, then run exactly one callback.
                    Log(null, e.Error == null ? e.Result : null, GetMethod, uri, date, DateTime.Now, e.Error);

                    if (e.Error == null)
                    {
                        onSuccess.Invoke(JsonConvert.DeserializeObject<T>(e.Result));
                        return;
                    }

                    onError.Invoke(new ErrorDTO { Exception = e.Error });
                };

            webClient.DownloadStringAsync(uri);
        }

        protected T SendGetRequest<T>(string relativeUrl, string query = null)
        {
            var webClient = new WebClient();
            Uri uri = BuildUri(relativeUrl, query);
            DateTime date = DateTime.Now;


            try
            {
                // Exceptions other than WebException pass through without any log entry.
                string response = webClient.DownloadString(uri);
                Log(null, response, GetMethod, uri, date, DateTime.Now);
                return JsonConvert.DeserializeObject<T>(response);
            }
            catch (WebException exception)
            {
                Log(null, null, GetMethod, uri, date, DateTime.Now, exception);
                throw;
            }
        }

        protected virtual string BuildQuery(string query)
        {
            // By default the query is passed unchanged; a null query leaves the URI without a
            // query string.
            return query;
        }

        protected virtual void Log(string request, string response, string method, Uri uri, DateTime requestDate, DateTime responseDate, Exception exception = null)
        {
            var logData = new MessageExchangeLogData
            {
                RequestDate = requestDate,
                ResponseDate = responseDate,
                Request = request,
                Response = response,
                Uri = uri,
                Method = method,
                Exception = exception
            };

            _requestLogger.Info(logData);
        }

        private Uri BuildUri(string relativePath, string query)
        {
            // For a relative path of "session", the URI becomes RestApiUrl + "/TradingApi/session"
            // with the built query attached.
            var builder = new UriBuilder(ServerUrl + "/TradingApi/" + relativePath)
                {
                    Query = BuildQuery(query)
                };

            return builder.Uri;
        }
    }
}
