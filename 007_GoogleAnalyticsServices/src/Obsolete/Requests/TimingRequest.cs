/*
 * A timing hit: the timing name, elapsed milliseconds and category become the utv, utt and utc
 * parameters at send time, before the base class validates and posts.
 */
namespace GoogleAnalytics.Services.Obsolete.Requests
{
    using System.Collections.Generic;

    using GALVENO.Services;

    using GoogleAnalytics.Services.Enums;

    using IxneDor.Logging;
    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using HitType = GoogleAnalytics.Services.Enums.HitType;

    public class TimingRequest : GoogleAnalyticsRequestBase
    {
        public object Timing { get; set; }

        public object TimingCategory { get; set; }

        public long Milliseconds { get; set; }

        protected override HitType HitType
        {
            get
            {
                return HitType.Timing;
            }
        }

        public TimingRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade, commonParams)
        {
        }

        protected override byte[] InvokeService(IWebClient client)
        {
            // All three are required. ToString on a null Timing or TimingCategory throws here,
            // before validation runs.
            Data.Add(new UserTimingVariableName(Timing));
            Data.Add(new UserTimingTime(Milliseconds));
            Data.Add(new UserTimingCategory(TimingCategory));
            return base.InvokeService(client);
        }
    }
}
