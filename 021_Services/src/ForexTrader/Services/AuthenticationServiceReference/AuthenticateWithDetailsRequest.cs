/*
 * Carries one AuthenticateWithDetails call: the Authenticator as a SOAP header, then the user,
 * password and login request type as the wrapped body.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the AuthenticateWithDetails operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateWithDetails", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateWithDetailsRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string userID;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string password;

        /// <summary>
        /// Third body element, by Order 2; unlike the string arguments, it is an enum, so the empty
        /// constructor leaves it at that enum's zero value rather than null.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public LoginRequestType loginRequestType;

        public AuthenticateWithDetailsRequest() {
        }

        /// <summary>
        /// Sets the header and all three arguments at once; the empty constructor leaves the
        /// strings null.
        /// </summary>
        public AuthenticateWithDetailsRequest(Authenticator Authenticator, string userID, string password, LoginRequestType loginRequestType) {
            this.Authenticator = Authenticator;
            this.userID = userID;
            this.password = password;
            this.loginRequestType = loginRequestType;
        }
    }
}
