/*
 * A screen view hit: the screen name is added as the cd parameter when the request is sent, then
 * the base class adds the hit type, validates and posts.
 */
namespace GoogleAnalytics.Services.Obsolete.Requests
{
    using System.Collections.Generic;

    using GALVENO.Services;

    using GoogleAnalytics.Services.Enums;
    using IxneDor.Logging;
    using GoogleAnalytics.Services.Obsolete.ProtocolParameters;

    using HitType = GoogleAnalytics.Services.Enums.HitType;

    public class ScreenViewRequest : GoogleAnalyticsRequestBase
    {
        public string ScreenName { get; set; }

        protected override HitType HitType
        {
            get
            {
                return HitType.ScreenView;
            }
        }
        
        public ScreenViewRequest(ILogger loggerFacade, IEnumerable<Parameter> commonParams)
            : base(loggerFacade, commonParams)
        {
        }

        protected override byte[] InvokeService(IWebClient client)
        {
            // ScreenName is optional, so a missing name does not stop the send.
            Data.Add(new ScreenName(ScreenName));
            return base.InvokeService(client);
        }
    }
}
