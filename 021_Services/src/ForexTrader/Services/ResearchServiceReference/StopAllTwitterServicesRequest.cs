/*
 * Builds the StopAllTwitterServices request: the Authenticator goes as a SOAP header, and Token is
 * the only element inside the StopAllTwitterServices wrapper.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the StopAllTwitterServices operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="StopAllTwitterServices", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class StopAllTwitterServicesRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Order 0 and the only body member; the header field above takes no Order number.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        public StopAllTwitterServicesRequest() {
        }

        public StopAllTwitterServicesRequest(Authenticator Authenticator, string Token) {
            this.Authenticator = Authenticator;
            this.Token = Token;
        }
    }
}
