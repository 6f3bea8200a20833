/*
 * Holds one RetrieveHeadlineML_1 reply as WCF reads it. The cache header and the headline body sit
 * side by side as top-level message parts, with no wrapper element around the body. Both fields
 * are set either by the serializer after the empty constructor or directly by the two-argument
 * constructor.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a RetrieveHeadlineML_1 reply: the headers and the reply body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RetrieveHeadlineML_1_ResponseMessage
    {
        /// <summary>
        /// Read from a SOAP header in the Cache_1 namespace, not from the body.
        /// </summary>
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheResponse CacheResponse;

        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1", Order = 0)]
        public RetrieveHeadlineML_Response_1 RetrieveHeadlineML_Response_1;

        public RetrieveHeadlineML_1_ResponseMessage()
        {
        }

        public RetrieveHeadlineML_1_ResponseMessage(CacheResponse CacheResponse, RetrieveHeadlineML_Response_1 RetrieveHeadlineML_Response_1)
        {
            this.CacheResponse = CacheResponse;
            this.RetrieveHeadlineML_Response_1 = RetrieveHeadlineML_Response_1;
        }
    }
}
