/*
 * Receives the reply of the AuthenticateCredentialsWithBrandCode call; the single element of the
 * wrapped body becomes the result field.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the AuthenticateCredentialsWithBrandCode operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="AuthenticateCredentialsWithBrandCodeResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class AuthenticateCredentialsWithBrandCodeResponse {
        /// <summary>
        /// Same result type as the plain credentials reply, so both replies can be read the same
        /// way.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public AuthenticationResult AuthenticateCredentialsWithBrandCodeResult;

        public AuthenticateCredentialsWithBrandCodeResponse() {
        }

        /// <summary>
        /// Sets the result directly, as when a reply is built by hand rather than read from a
        /// message.
        /// </summary>
        public AuthenticateCredentialsWithBrandCodeResponse(AuthenticationResult AuthenticateCredentialsWithBrandCodeResult) {
            this.AuthenticateCredentialsWithBrandCodeResult = AuthenticateCredentialsWithBrandCodeResult;
        }
    }
}
