/*
 * Carries one SingleSignOn call: the Authenticator as a SOAP header and the single sign-on key as
 * the only body element.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the SingleSignOn operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="SingleSignOn", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class SingleSignOnRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Order 0; the element is named after the field, so renaming the field changes the
        /// message.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string ssoKey;

        public SingleSignOnRequest() {
        }

        public SingleSignOnRequest(Authenticator Authenticator, string ssoKey) {
            this.Authenticator = Authenticator;
            this.ssoKey = ssoKey;
        }
    }
}
