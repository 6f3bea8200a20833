/*
 * Receives the reply of the AuthenticateLinkedAccount call as one AuthenticationResult read from
 * the wrapped body.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the AuthenticateLinkedAccount operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateLinkedAccountResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateLinkedAccountResponse {
        /// <summary>
        /// The only body member; its element name comes from the field name, so it must match what
        /// the service sends inside the response wrapper.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public AuthenticationResult AuthenticateLinkedAccountResult;

        public AuthenticateLinkedAccountResponse() {
        }

        public AuthenticateLinkedAccountResponse(AuthenticationResult AuthenticateLinkedAccountResult) {
            this.AuthenticateLinkedAccountResult = AuthenticateLinkedAccountResult;
        }
    }
}
