/*
 * The WCF message contract sent for a GetNewsTopics_1 call: a cache header and an authorization
 * header in the SOAP header, and the request as the body.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a GetNewsTopics_1 call: the headers and the request body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetNewsTopics_1_RequestMessage
    {
        /// <summary>
        /// Goes into the SOAP header, not the body.
        /// </summary>
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheRequest CacheRequest;

        /// <summary>
        /// The application id and token the service checks on each call.
        /// </summary>
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/Common_1")]
        public AuthorizationType Authorization;

        /// <summary>
        /// IsWrapped false puts this member straight into the SOAP body with no wrapper element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/News_1", Order = 0)]
        public GetNewsTopics_Request_1 GetNewsTopics_Request_1;

        /// <summary>
        /// Needed by the serializer when it builds the message.
        /// </summary>
        public GetNewsTopics_1_RequestMessage()
        {
        }

        /// <summary>
        /// The parameters share the field names, hence the this. prefix on each assignment.
        /// </summary>
        public GetNewsTopics_1_RequestMessage(CacheRequest CacheRequest, AuthorizationType Authorization, GetNewsTopics_Request_1 GetNewsTopics_Request_1)
        {
            this.CacheRequest = CacheRequest;
            this.Authorization = Authorization;
            this.GetNewsTopics_Request_1 = GetNewsTopics_Request_1;
        }
    }
}
