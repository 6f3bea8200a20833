/*
 * An exception hit: the description and fatal flag become the exd and exf parameters at send time,
 * then the base class adds the hit type and posts.
 */
namespace GoogleAnalytics.Services.Obsolete.Requests
{
    using System.Collections.Generic;

    using GALVENO.Services;

    using GoogleAnalytics.Services.Enums;
    using IxneDor.Logging;
    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using HitType = GoogleAnalytics.Services.Enums.HitType;

    public class ExceptionRequest : GoogleAnalyticsRequestBase
    {
        public string Description { get; set; }

        public bool IsFatal { get; set; }

        protected override HitType HitType
        {
            get
            {
                return HitType.Exception;
            }
        }

        public ExceptionRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade, commonParams)
        {
        }

        protected override byte[] InvokeService(IWebClient client)
        {
            // An empty description is still sent, because exd is not a required parameter.
            Data.Add(new ExceptionDescription(Description));
            Data.Add(new IsExceptionFatal(IsFatal));
            return base.InvokeService(client);
        }
    }
}
