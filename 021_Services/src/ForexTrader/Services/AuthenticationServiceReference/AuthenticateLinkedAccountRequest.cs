/*
 * Carries one AuthenticateLinkedAccount call: the Authenticator travels as a SOAP header, and the
 * token and account number as the wrapped body.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the AuthenticateLinkedAccount operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateLinkedAccount", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateLinkedAccountRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Orders 0 and 1 put token before accountNumber inside the wrapper element.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string token;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string accountNumber;

        public AuthenticateLinkedAccountRequest() {
        }

        /// <summary>
        /// Sets all three fields at once; the empty constructor leaves them null, to be set one by
        /// one.
        /// </summary>
        public AuthenticateLinkedAccountRequest(Authenticator Authenticator, string token, string accountNumber) {
            this.Authenticator = Authenticator;
            this.token = token;
            this.accountNumber = accountNumber;
        }
    }
}
