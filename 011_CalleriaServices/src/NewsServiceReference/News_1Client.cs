namespace Calleria.Services.NewsServiceReference
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Client of the news service. The endpoint (address and binding) comes from the application's configuration,
    /// under the configuration name given to the constructor.
    /// </summary>
    public class News_1Client : ClientBase<INews_1>, INews_1
    {
        public News_1Client(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public News_1Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Calls GetNewsTopics_1; the reply body comes back in GetNewsTopics_Response_1, the reply's cache header is returned.
        /// </summary>
        public CacheResponse GetNewsTopics_1(CacheRequest CacheRequest, AuthorizationType Authorization, GetNewsTopics_Request_1 GetNewsTopics_Request_1, out GetNewsTopics_Response_1 GetNewsTopics_Response_1)
        {
            var response = ((INews_1)this).GetNewsTopics_1(new GetNewsTopics_1_RequestMessage(CacheRequest, Authorization, GetNewsTopics_Request_1));
            GetNewsTopics_Response_1 = response.GetNewsTopics_Response_1;
            return response.CacheResponse;
        }

        GetNewsTopics_1_ResponseMessage INews_1.GetNewsTopics_1(GetNewsTopics_1_RequestMessage request)
        {
            return this.Channel.GetNewsTopics_1(request);
        }

        System.Threading.Tasks.Task<GetNewsTopics_1_ResponseMessage> INews_1.GetNewsTopics_1Async(GetNewsTopics_1_RequestMessage request)
        {
            return this.Channel.GetNewsTopics_1Async(request);
        }

        /// <summary>
        /// Calls RetrieveHeadlineML_1; the reply body comes back in RetrieveHeadlineML_Response_1, the reply's cache header is returned.
        /// </summary>
        public CacheResponse RetrieveHeadlineML_1(CacheRequest CacheRequest, AuthorizationType Authorization, RetrieveHeadlineML_Request_1 RetrieveHeadlineML_Request_1, out RetrieveHeadlineML_Response_1 RetrieveHeadlineML_Response_1)
        {
            var response = ((INews_1)this).RetrieveHeadlineML_1(new RetrieveHeadlineML_1_RequestMessage(CacheRequest, Authorization, RetrieveHeadlineML_Request_1));
            RetrieveHeadlineML_Response_1 = response.RetrieveHeadlineML_Response_1;
            return response.CacheResponse;
        }

        RetrieveHeadlineML_1_ResponseMessage INews_1.RetrieveHeadlineML_1(RetrieveHeadlineML_1_RequestMessage request)
        {
            return this.Channel.RetrieveHeadlineML_1(request);
        }

        System.Threading.Tasks.Task<RetrieveHeadlineML_1_ResponseMessage> INews_1.RetrieveHeadlineML_1Async(RetrieveHeadlineML_1_RequestMessage request)
        {
            return this.Channel.RetrieveHeadlineML_1Async(request);
        }

        /// <summary>
        /// Calls RetrieveNewsML_1; the reply body comes back in RetrieveNewsML_Response_1, the reply's cache header is returned.
        /// </summary>
        public CacheResponse RetrieveNewsML_1(CacheRequest CacheRequest, AuthorizationType Authorization, RetrieveNewsML_Request_1 RetrieveNewsML_Request_1, out RetrieveNewsML_Response_1 RetrieveNewsML_Response_1)
        {
            var response = ((INews_1)this).RetrieveNewsML_1(new RetrieveNewsML_1_RequestMessage(CacheRequest, Authorization, RetrieveNewsML_Request_1));
            RetrieveNewsML_Response_1 = response.RetrieveNewsML_Response_1;
            return response.CacheResponse;
        }

        RetrieveNewsML_1_ResponseMessage INews_1.RetrieveNewsML_1(RetrieveNewsML_1_RequestMessage request)
        {
            return this.Channel.RetrieveNewsML_1(request);
        }

        System.Threading.Tasks.Task<RetrieveNewsML_1_ResponseMessage> INews_1.RetrieveNewsML_1Async(RetrieveNewsML_1_RequestMessage request)
        {
            return this.Channel.RetrieveNewsML_1Async(request);
        }

        /// <summary>
        /// Calls RetrieveStoryML_1; the reply body comes back in RetrieveStoryML_Response_1, the reply's cache header is returned.
        /// </summary>
        public CacheResponse RetrieveStoryML_1(CacheRequest CacheRequest, AuthorizationType Authorization, RetrieveStoryML_Request_1 RetrieveStoryML_Request_1, out RetrieveStoryML_Response_1 RetrieveStoryML_Response_1)
        {
            var response = ((INews_1)this).RetrieveStoryML_1(new RetrieveStoryML_1_RequestMessage(CacheRequest, Authorization, RetrieveStoryML_Request_1));
            RetrieveStoryML_Response_1 = response.RetrieveStoryML_Response_1;
            return response.CacheResponse;
        }

        RetrieveStoryML_1_ResponseMessage INews_1.RetrieveStoryML_1(RetrieveStoryML_1_RequestMessage request)
        {
            return this.Channel.RetrieveStoryML_1(request);
        }

        System.Threading.Tasks.Task<RetrieveStoryML_1_ResponseMessage> INews_1.RetrieveStoryML_1Async(RetrieveStoryML_1_RequestMessage request)
        {
            return this.Channel.RetrieveStoryML_1Async(request);
        }
    }
}
