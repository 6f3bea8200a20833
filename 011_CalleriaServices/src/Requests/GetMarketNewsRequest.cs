/*
 * Fetches headlines for one underlying. A constraint on either the instrument code or an override
 * class and code gets the caller's language added. It is then sent together with the default
 * market filter, which excludes topic TOP.
 */
using System.Linq;
using IxneDor.Logging;
using Calleria.Services.NewsServiceReference;

namespace Calleria.Services.Requests
{
    public class GetMarketNewsRequest : NewsRequestBase
    {
        public string UnderlyingRicCode { get; set; }

        public string NewsUnderlyingOverrideType { get; set; }

        public string NewsUnderlyingOverrideCode { get; set; }

        public GetMarketNewsRequest(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        protected override HeadlineMLTypeHL[] InvokeService(News_1Client client)
        {
            var filter = BuildMarketFilter(UnderlyingRicCode, NewsUnderlyingOverrideType, NewsUnderlyingOverrideCode);
            AddLanguageFilter(CultureCode, filter);

            return GetNews(
                client, 
                MaxCount,
                filter,
                DefaultMarketFilter).ToArray();
        }
    }
}
