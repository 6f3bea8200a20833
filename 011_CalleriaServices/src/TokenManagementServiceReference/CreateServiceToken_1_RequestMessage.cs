/*
 * Assembles one CreateServiceToken_1 call for WCF: a Cache_1 SOAP header and an unwrapped body
 * holding the application id and credentials. Unlike the news calls, it sends no authorization
 * header. Either constructor may be used, and the empty one leaves both parts null.
 */
namespace Calleria.Services.TokenManagementServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a CreateServiceToken_1 call: the headers and the request body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CreateServiceToken_1_RequestMessage
    {
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheRequest CacheRequest;

        /// <summary>
        /// The credentials travel in the body, in the TokenManagement_1 namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", Order = 0)]
        public CreateServiceToken_Request_1 CreateServiceToken_Request_1;

        public CreateServiceToken_1_RequestMessage()
        {
        }

        public CreateServiceToken_1_RequestMessage(CacheRequest CacheRequest, CreateServiceToken_Request_1 CreateServiceToken_Request_1)
        {
            this.CacheRequest = CacheRequest;
            this.CreateServiceToken_Request_1 = CreateServiceToken_Request_1;
        }
    }
}
