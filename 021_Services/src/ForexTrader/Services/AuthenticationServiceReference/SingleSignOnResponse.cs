/*
 * Receives the reply of the SingleSignOn call; like the credentials replies, the wrapped body
 * holds one AuthenticationResult.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the SingleSignOn operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="SingleSignOnResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class SingleSignOnResponse {
        /// <summary>
        /// The element name comes from this field, so it must stay SingleSignOnResult to match the
        /// reply.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public AuthenticationResult SingleSignOnResult;

        public SingleSignOnResponse() {
        }

        public SingleSignOnResponse(AuthenticationResult SingleSignOnResult) {
            this.SingleSignOnResult = SingleSignOnResult;
        }
    }
}
