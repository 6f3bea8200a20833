/*
 * Assembles one CreateImpersonationToken_2 call for WCF: a Cache_1 SOAP header beside an unwrapped
 * body holding the impersonation request. Unlike the news calls, it sends no authorization header.
 * The two-argument constructor fills both parts, and the empty one leaves them null.
 */
namespace Calleria.Services.TokenManagementServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a CreateImpersonationToken_2 call: the headers and the request body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CreateImpersonationToken_2_RequestMessage
    {
        /// <summary>
        /// This is this namespace's CacheRequest, so its derived PassThroughCacheRequest can be
        /// passed in its place.
        /// </summary>
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheRequest CacheRequest;

        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", Order = 0)]
        public CreateImpersonationToken_Request_2 CreateImpersonationToken_Request_2;

        public CreateImpersonationToken_2_RequestMessage()
        {
        }

        public CreateImpersonationToken_2_RequestMessage(CacheRequest CacheRequest, CreateImpersonationToken_Request_2 CreateImpersonationToken_Request_2)
        {
            this.CacheRequest = CacheRequest;
            this.CreateImpersonationToken_Request_2 = CreateImpersonationToken_Request_2;
        }
    }
}
