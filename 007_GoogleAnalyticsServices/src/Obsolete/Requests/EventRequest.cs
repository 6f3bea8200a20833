/*
 * An event hit. The action, category and optional label are set as properties. They are added to
 * the parameter list only when the request is sent, and then the base class adds the hit type,
 * validates and posts.
 */
namespace GoogleAnalytics.Services.Obsolete.Requests
{
    using System.Collections.Generic;

    using GALVENO.Services;

    using GoogleAnalytics.Services.Enums;
    using IxneDor.Logging;

    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using EventCategory = GoogleAnalytics.Services.Enums.EventCategory;
    using HitType = GoogleAnalytics.Services.Enums.HitType;

    public class EventRequest : GoogleAnalyticsRequestBase
    {
        public string Action { get; set; }

        public EventCategory Category { get; set; }

        public string Label { get; set; }

        protected override HitType HitType
        {
            get
            {
                return HitType.Event;
            }
        }

        public EventRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade, commonParams)
        {
        }

        protected override byte[] InvokeService(IWebClient client)
        {
            // EventAction throws on a null or empty action, which aborts the send before the base
            // class runs.
            Data.Add(new EventAction(Action));
            Data.Add(new ProtocolParameters.EventCategory(Category.ToString()));

            // An empty label is left out instead of being sent as an empty el.
            if (!string.IsNullOrEmpty(Label))
            {
                Data.Add(new EventLabel(Label));
            }

            return base.InvokeService(client);
        }
    }
}
