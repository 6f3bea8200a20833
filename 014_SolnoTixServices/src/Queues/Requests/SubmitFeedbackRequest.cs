/*
 * Posts user feedback as form fields to the feedback URL from the session's server settings and
 * turns the reply into a FeedbackSubmitResponseDTO. GetResult drives the work: GetResponse uploads
 * the fields built by CreateParams with WebClient and reads the reply bytes as text, then
 * GetResult trims the reply and deserializes it as JSON. Comments and FeedbackType must be set,
 * and the session must have an active client and trading account, before the request runs.
 */
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using GALVENO.Services.SystemEnvironment;

namespace SolnoTix.Services.Queues.Requests
{
    internal class SubmitFeedbackRequest : RequestBase<FeedbackSubmitResponseDTO>
    {
        #region Constants/Fields

        private readonly ISessionManager _sessionManager;

        private readonly IBrandedAppInfoProvider _appInfoProvider;

        private readonly IEnvironmentService _environmentService;

        #endregion

        #region Properties

        public string Comments { get; set; }

        public FeedbackType FeedbackType { get; set; }

        #endregion

        #region 'Structors

        public SubmitFeedbackRequest(ILogger loggerFacade, ISessionManager sessionManager,
            IBrandedAppInfoProvider appInfoProvider, IEnvironmentService environmentService)
            : base(loggerFacade)
        {
            _sessionManager = sessionManager;
            _appInfoProvider = appInfoProvider;
            _environmentService = environmentService;
        }

        #endregion

        protected override FeedbackSubmitResponseDTO GetResult()
        {
            string responseString = GetResponse();
            // Drops the first and last character before JSON parsing; a reply shorter than two
            // characters makes Substring throw ArgumentOutOfRangeException.
            responseString = responseString.Substring(1, responseString.Length - 2);

            var deserializer = new JavaScriptSerializer();
            return deserializer.Deserialize<FeedbackSubmitResponseDTO>(responseString);
        }

        private string GetResponse()
        {

            // UploadValues sends an HTTP POST with the fields form-encoded; transport and HTTP
            // errors surface as WebException.
            using (var client = new WebClient())
            {
                byte[] bytes = client.UploadValues(_sessionManager.ServerSettings.Urls.FeedbackProcessUrl, CreateParams());

                using (var stream = new MemoryStream(bytes))
                {
                    // StreamReader uses a byte order mark if one is present and reads UTF-8
                    // otherwise.
                    using (var sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }

        #region Private

        private NameValueCollection CreateParams()
        {
            // The email field is the current local time in ticks, an underscore, then the
            // account's personal email, so repeated submissions differ. Ampersands in Comments
            // become plus signs, and Comments must not be null or Replace throws
            // NullReferenceException.
            var nvc = new NameValueCollection()
                {
                    { "email_address", string.Format("{0}_{1}", 
                        System.DateTime.Now.Ticks, _sessionManager.ActiveClientAccount.PersonalEmailAddress) },
                    { "FeedbackIFE.App-Key", _appInfoProvider.Configuration.AppKey },
                    { "FeedbackIFE.OSVersion", _environmentService.Environment.OSVersion.VersionString },
                    { "FeedbackIFE.FeedbackType", EnumHelper.GetDescription(FeedbackType, false) },
                    { "FeedbackIFE.Comments", Comments.Replace('&', '+') },
                    { "FeedbackIFE.Name", _sessionManager.ActiveClientAccount.LogonUserName },
                    { "FeedbackIFE.ApplicationVersion", _appInfoProvider.Version.ToString()},
                    { "FeedbackIFE.AccountNumber", _sessionManager.ActiveTradingAccount.TradingAccountCode },
                    { "jsonp", string.Empty },
                    { "FeedbackIFE.BrowserVersion", string.Empty },
                    { "FeedbackIFE.FlashVersion", string.Empty },
                    { "FeedbackIFE.Model", string.Empty },
                    { "FeedbackIFE.Build", string.Empty },
                    { "FeedbackIFE.OS", "Windows" }
                };

            return nvc;
        }

        #endregion
    }
}
