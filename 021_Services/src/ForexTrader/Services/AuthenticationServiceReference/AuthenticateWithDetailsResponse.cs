/*
 * Receives the reply of the AuthenticateWithDetails call; the wrapped body is read into one
 * AuthenticationResult2 field.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the AuthenticateWithDetails operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateWithDetailsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateWithDetailsResponse {
        /// <summary>
        /// Typed AuthenticationResult2, not the AuthenticationResult used by the other
        /// authentication replies.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public AuthenticationResult2 AuthenticateWithDetailsResult;

        public AuthenticateWithDetailsResponse() {
        }

        public AuthenticateWithDetailsResponse(AuthenticationResult2 AuthenticateWithDetailsResult) {
            this.AuthenticateWithDetailsResult = AuthenticateWithDetailsResult;
        }
    }
}
