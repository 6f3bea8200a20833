/*
 * Sends user feedback as a form post to the feedback URL from the session's server settings, then
 * checks the reply. Submit builds the fields with CreateParams and uploads them through the web
 * client. It strips the first and last character of the response text and deserializes the rest as
 * FeedbackSubmitResponseDTO. An unsuccessful reply becomes a WebException. The session must have
 * an active client account and an active trading account, since CreateParams reads both.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using IxneDor.Helpers;
using GALVENO.Services;
using GALVENO.Services.SystemEnvironment;
using GALVENO.Services.Time;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Requests;

namespace SolnoTix.Services.Feedback
{
    public class FeedbackService : IFeedbackService
    {
        /// <summary>
        /// Inner exception text on failure: {0} is the raw response and {1} the server's response
        /// message.
        /// </summary>
        internal const string SubmitErrorFormat = "Unable to submit feedback. response:{0};message:{1}";

        internal const string OsKey = "FeedbackIFE.OS";
        internal const string BuildKey = "FeedbackIFE.Build";
        internal const string ModelKey = "FeedbackIFE.Model";
        internal const string FlashKey = "FeedbackIFE.FlashVersion";
        internal const string BrowserKey = "FeedbackIFE.BrowserVersion";
        /// <summary>
        /// Sent with an empty value, like the browser, flash, model and build fields.
        /// </summary>
        internal const string JsonKey ="jsonp";
        internal const string AccountKey = "FeedbackIFE.AccountNumber";
        internal const string VersionKey = "FeedbackIFE.ApplicationVersion";
        internal const string NameKey = "FeedbackIFE.Name";  
        internal const string CommentsKey ="FeedbackIFE.Comments";
        internal const string TypeKey = "FeedbackIFE.FeedbackType";
        internal const string SystemKey = "FeedbackIFE.OSVersion";
        internal const string AppKey = "FeedbackIFE.App-Key";
        internal const string EmailKey = "email_address";

        internal const string WindowsOsText = "Windows";

        private readonly ISession _session;
        private readonly IBrandedApplication _application;
        private readonly IEnvironmentService _environmentService;
        private readonly IWebClient _webClient;
        private readonly ITimeService _timeService;

        public FeedbackService(ISession session, IBrandedApplication application, IEnvironmentService environmentService, ITimeService timeService, IWebClient webClient)
        {
            _session = session;
            _application = application;
            _environmentService = environmentService;
            _timeService = timeService;
            _webClient = webClient;
        }

        public async Task Submit(FeedbackType feedbackType, string comments)
        {
            NameValueCollection values = CreateParams(feedbackType, comments);
            byte[] response = await _webClient.UploadValuesTask(_session.ServerSettings.Urls.FeedbackProcessUrl, values);

            string result = response.GetString();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Drops one character from each end before parsing, so '({"Success":true})' becomes
            // '{"Success":true}'. A response shorter than two characters throws here.
            FeedbackSubmitResponseDTO submitResponse = serializer.Deserialize<FeedbackSubmitResponseDTO>(result.Substring(1, result.Length - 2));

            if (!submitResponse.Success)
            {
                // The server's Response text becomes the exception message, and the inner
                // exception adds the raw reply.
                throw new WebException(submitResponse.Response, new Exception(String.Format(SubmitErrorFormat, result, submitResponse.Response)));
            }
        }

        private NameValueCollection CreateParams(FeedbackType feedbackType, string comments)
        {
            // The email field is the current time's ticks, an underscore and the personal email,
            // so ticks 5 and email x give '5_x'. In the comments each '&' is turned into '+', so
            // 'A & B' is sent as 'A + B'. The OS field is always the fixed Windows text, while the
            // OS version comes from the environment.
            NameValueCollection parameters = new NameValueCollection
            {
                {EmailKey, String.Format("{0}_{1}", _timeService.Now.Ticks, _session.ActiveClientAccount.PersonalEmailAddress)},
                {AppKey, _application.Configuration.AppKey},
                {SystemKey, _environmentService.Environment.OSVersion.VersionString},
                {TypeKey, feedbackType.GetDescription()},
                {CommentsKey, comments.Replace('&', '+')},
                {NameKey, _session.ActiveClientAccount.LogonUserName},
                {VersionKey, _application.Version.ToString()},
                {AccountKey, _session.ActiveTradingAccount.TradingAccountCode},
                {JsonKey, String.Empty},
                {BrowserKey, String.Empty},
                {FlashKey, String.Empty},
                {ModelKey, String.Empty},
                {BuildKey, String.Empty},
                {OsKey, WindowsOsText}
            };

            return parameters;
        }

        
    }
}
