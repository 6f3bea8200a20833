namespace Calleria.Services.TokenManagementServiceReference
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Client of the token management service. The endpoint (address and binding) comes from the application's configuration,
    /// under the configuration name given to the constructor.
    /// </summary>
    public class TokenManagement_1Client : ClientBase<ITokenManagement_1>, ITokenManagement_1
    {
        public TokenManagement_1Client(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public TokenManagement_1Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Calls CreateServiceToken_1; the reply body comes back in CreateToken_Response, the reply's cache header is returned.
        /// </summary>
        public CacheResponse CreateServiceToken_1(CacheRequest CacheRequest, CreateServiceToken_Request_1 CreateServiceToken_Request_1, out CreateToken_Response CreateToken_Response)
        {
            var response = ((ITokenManagement_1)this).CreateServiceToken_1(new CreateServiceToken_1_RequestMessage(CacheRequest, CreateServiceToken_Request_1));
            CreateToken_Response = response.CreateToken_Response;
            return response.CacheResponse;
        }

        CreateServiceToken_1_ResponseMessage ITokenManagement_1.CreateServiceToken_1(CreateServiceToken_1_RequestMessage request)
        {
            return this.Channel.CreateServiceToken_1(request);
        }

        System.Threading.Tasks.Task<CreateServiceToken_1_ResponseMessage> ITokenManagement_1.CreateServiceToken_1Async(CreateServiceToken_1_RequestMessage request)
        {
            return this.Channel.CreateServiceToken_1Async(request);
        }

        /// <summary>
        /// Calls CreateImpersonationToken_2; the reply body comes back in CreateToken_Response, the reply's cache header is returned.
        /// </summary>
        public CacheResponse CreateImpersonationToken_2(CacheRequest CacheRequest, CreateImpersonationToken_Request_2 CreateImpersonationToken_Request_2, out CreateToken_Response CreateToken_Response)
        {
            var response = ((ITokenManagement_1)this).CreateImpersonationToken_2(new CreateImpersonationToken_2_RequestMessage(CacheRequest, CreateImpersonationToken_Request_2));
            CreateToken_Response = response.CreateToken_Response;
            return response.CacheResponse;
        }

        CreateImpersonationToken_2_ResponseMessage ITokenManagement_1.CreateImpersonationToken_2(CreateImpersonationToken_2_RequestMessage request)
        {
            return this.Channel.CreateImpersonationToken_2(request);
        }

        System.Threading.Tasks.Task<CreateImpersonationToken_2_ResponseMessage> ITokenManagement_1.CreateImpersonationToken_2Async(CreateImpersonationToken_2_RequestMessage request)
        {
            return this.Channel.CreateImpersonationToken_2Async(request);
        }
    }
}
