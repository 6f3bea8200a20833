/*
 * Holds one CreateImpersonationToken_2 reply. It has the Cache_1 header and an unwrapped body
 * whose part is a CreateToken_Response, the same body type the service token reply uses.
 */
namespace Calleria.Services.TokenManagementServiceReference
{
    using System.ServiceModel;

    /// <summary>
    /// The message of a CreateImpersonationToken_2 reply: the headers and the reply body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class CreateImpersonationToken_2_ResponseMessage
    {
        [MessageHeader(Namespace = "http://www.calleria.com/ns/2008/03/01/webservices/rkd/Cache_1")]
        public CacheResponse CacheResponse;

        /// <summary>
        /// The token and its expiration arrive here; the header carries only cache warnings.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.calleria.com/ns/2006/05/01/webservices/rkd/TokenManagement_1", Order = 0)]
        public CreateToken_Response CreateToken_Response;

        public CreateImpersonationToken_2_ResponseMessage()
        {
        }

        public CreateImpersonationToken_2_ResponseMessage(CacheResponse CacheResponse, CreateToken_Response CreateToken_Response)
        {
            this.CacheResponse = CacheResponse;
            this.CreateToken_Response = CreateToken_Response;
        }
    }
}
