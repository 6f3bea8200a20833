/*
 * Fetches headlines for a caller-supplied XML filter fragment. The fragment is wrapped,
 * deserialized into a Filter and given the language constraint before the call.
 */
using IxneDor.Helpers;
using IxneDor.Logging;
using Calleria.Services.NewsServiceReference;

namespace Calleria.Services.Requests
{
    public class GetNewsRequest : NewsRequestBase
    {
        public string Filter { get; set; }

        public GetNewsRequest(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        protected override HeadlineMLTypeHL[] InvokeService(News_1Client client)
        {
            // An empty filter skips the service call and yields an empty result.
            if(string.IsNullOrEmpty(Filter))
                return new HeadlineMLTypeHL[0];

            var filterObj = XmlSerialaizerHelper.ToObject<Filter>(WrapFilter(Filter));
            AddLanguageFilter(CultureCode, filterObj);
            
            return GetNews(client, MaxCount, filterObj);
        }
    }
}
