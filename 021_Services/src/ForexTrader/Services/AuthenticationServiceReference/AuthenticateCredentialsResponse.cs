/*
 * Holds the reply of the AuthenticateCredentials call: WCF reads the single element inside the
 * wrapped SOAP body into the one result field.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the AuthenticateCredentials operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateCredentialsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateCredentialsResponse {
        /// <summary>
        /// Order 0 makes this the first and only element inside the response wrapper; the element
        /// is named after the field.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public AuthenticationResult AuthenticateCredentialsResult;

        public AuthenticateCredentialsResponse() {
        }

        public AuthenticateCredentialsResponse(AuthenticationResult AuthenticateCredentialsResult) {
            this.AuthenticateCredentialsResult = AuthenticateCredentialsResult;
        }
    }
}
