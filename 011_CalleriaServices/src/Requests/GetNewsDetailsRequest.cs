/*
 * Retrieves one full story by its id from the news service, sending the current Authorization, and
 * returns the first story element of the reply.
 */
using IxneDor.Logging;
using Calleria.Services.NewsServiceReference;

namespace Calleria.Services.Requests
{
    public class GetNewsDetailsRequest : CalleriaRequestBase<HeadlineMLTypeHL>
    {
        public string StoryId { get; set; }

        public GetNewsDetailsRequest(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        protected override HeadlineMLTypeHL InvokeService(News_1Client client)
        {
            RetrieveStoryML_Response_1 response;
            client.RetrieveStoryML_1(
                new PassThroughCacheRequest(),
                Authenticator.Authorization,
                new RetrieveStoryML_Request_1
                {
                    StoryMLRequest = new StoryRequest
                    {
                        StoryId = new[] { StoryId }
                    }
                },
                out response);

            // Unlike the headline calls, there is no exception handling here, and only the first
            // entry of STORYML is used.
            return response.StoryMLResponse.STORYML[0];
        }
    }
}
