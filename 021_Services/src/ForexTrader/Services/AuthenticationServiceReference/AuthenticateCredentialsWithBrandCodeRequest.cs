/*
 * Carries one AuthenticateCredentialsWithBrandCode call: the Authenticator goes into the SOAP
 * header, and the user, password and brand code go into the wrapped body in that order.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the AuthenticateCredentialsWithBrandCode operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateCredentialsWithBrandCode", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateCredentialsWithBrandCodeRequest {
        /// <summary>
        /// Sent as a SOAP header, outside the wrapper element that holds the arguments.
        /// </summary>
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Orders 0 to 2 fix the element order userID, password, brandCode inside the wrapper; keep
        /// the numbers unique and in step with the service.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string userID;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string password;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public string brandCode;

        public AuthenticateCredentialsWithBrandCodeRequest() {
        }

        public AuthenticateCredentialsWithBrandCodeRequest(Authenticator Authenticator, string userID, string password, string brandCode) {
            this.Authenticator = Authenticator;
            this.userID = userID;
            this.password = password;
            this.brandCode = brandCode;
        }
    }
}
