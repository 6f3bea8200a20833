/*
 * Times each outgoing client request that carries an activity id and reports to the performance
 * service. Before sending, it builds an operation label from a verb guess and the request path,
 * stores it under the activity id and starts a Requests counter. The activity id becomes the
 * correlation state that WCF hands back after the reply. The label is then removed and the counter
 * stopped, or aborted with a failed hit when the reply is a fault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text.RegularExpressions;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.Services.Server.Behaviors
{
    public class PerformanceTracker : IClientMessageInspector
    {
        /// <summary>
        /// Labels of sent requests still awaiting a reply, keyed by activity id; every access locks
        /// the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, string> _requests = new Dictionary<string, string>();
        private readonly IPerformanceService _performanceService;
        private readonly Regex _regex;
        private const string Get = "GET ";
        private const string Post = "POST ";
        internal const string ActivityIdKey = "ActivityId";

        public PerformanceTracker(IPerformanceService performanceService)
        {
            _performanceService = performanceService;           
            _regex = new Regex(@"/\d+");
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var activityIdProperty = request.Properties.FirstOrDefault(x => x.Key == ActivityIdKey);
            // A missing property yields the default pair whose Value is null, so untracked
            // requests return null and AfterReceiveReply skips them.
            if (activityIdProperty.Value == null)
            {
                return null;
            }

            // Numeric path segments are collapsed so different ids share one label, e.g.
            // "/market/12345/info" becomes "/market/xxx/info"; the Action header is used when
            // there is no To address.
            var urlTokenReplaced = _regex.Replace(request.Headers.To?.AbsolutePath ?? request.Headers.Action, "/xxx");
            var activityId = activityIdProperty.Value.ToString();
            // Messages with an empty body are labelled GET and all others POST.
            urlTokenReplaced =  (request.IsEmpty ? Get : Post) + urlTokenReplaced;

            // Dictionary.Add throws if the same activity id is still pending from an earlier
            // request.
            lock (_requests) _requests.Add(activityId, urlTokenReplaced);
            _performanceService.Start(PerformanceCounterType.Requests, urlTokenReplaced, activityId);

            return activityId;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            var activityId = correlationState as string;
            if (activityId == null)
            {
                return;
            }
            
            string operation;

            lock (_requests) _requests.TryGetValue(activityId, out operation);

            if (operation == null)
            {
                return;
            }

            lock (_requests) _requests.Remove(activityId);

            if (reply.IsFault)
            {
                _performanceService.Abort(PerformanceCounterType.Requests, operation, activityId);
                _performanceService.AddHit(PerformanceCounterType.RequestsFailed, operation, activityId, 0L);
            }
            else
            {
                _performanceService.Stop(PerformanceCounterType.Requests, operation, activityId);
            }
        }
    }
}
