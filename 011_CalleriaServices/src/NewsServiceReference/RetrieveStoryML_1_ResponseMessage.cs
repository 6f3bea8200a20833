/*
 * Holds one RetrieveStoryML_1 reply as WCF reads it. The Cache_1 header sits beside an unwrapped
 * body whose single part is the story reply, set by the serializer or by the two-argument
 * constructor.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a RetrieveStoryML_1 reply: the headers and the reply body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RetrieveStoryML_1_ResponseMessage
    {
        /// <summary>
        /// Carries only the header; the stories themselves are in the body part.
        /// </summary>
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheResponse CacheResponse;

        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1", Order = 0)]
        public RetrieveStoryML_Response_1 RetrieveStoryML_Response_1;

        public RetrieveStoryML_1_ResponseMessage()
        {
        }

        public RetrieveStoryML_1_ResponseMessage(CacheResponse CacheResponse, RetrieveStoryML_Response_1 RetrieveStoryML_Response_1)
        {
            this.CacheResponse = CacheResponse;
            this.RetrieveStoryML_Response_1 = RetrieveStoryML_Response_1;
        }
    }
}
