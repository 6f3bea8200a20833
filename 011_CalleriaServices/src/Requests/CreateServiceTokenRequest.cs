/*
 * Obtains a new service token by sending the fixed application id and user credentials from
 * Authenticator to the token management service. The facade then stores the returned response
 * through Authenticator.SetToken.
 */
using IxneDor.Logging;
using SolnoTix.Services;
using Calleria.Services.TokenManagementServiceReference;

namespace Calleria.Services.Requests
{
    public class CreateServiceTokenRequest : ServerRequestBase<CreateToken_Response, TokenManagement_1Client>
    {
        public CreateServiceTokenRequest(ILogger loggerFacade) : base(loggerFacade)
        {
        }

        protected override CreateToken_Response InvokeService(TokenManagement_1Client client)
        {
            CreateToken_Response createToken;
            // No Authorization is passed here, unlike the news calls, because this call is what
            // produces the token.
            client.CreateServiceToken_1(
                new PassThroughCacheRequest(),
                new CreateServiceToken_Request_1
                {
                    ApplicationID = Authenticator.ApplicationId,
                    Username = Authenticator.UserName,
                    Password = Authenticator.Password
                },
                out createToken);
            return createToken;
        }

        protected override TokenManagement_1Client CreateClient()
        {
            return new TokenManagement_1Client("HttpsAndAnonymous_ITokenManagement_1_HttpsAndAnonymous");
        }
    }
}
