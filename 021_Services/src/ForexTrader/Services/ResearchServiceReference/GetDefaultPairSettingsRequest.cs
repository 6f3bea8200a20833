/*
 * Shapes a GetDefaultPairSettings call: the Authenticator goes into the SOAP header, and Token
 * then BasePair form the body inside a GetDefaultPairSettings wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetDefaultPairSettings operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetDefaultPairSettings", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetDefaultPairSettingsRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// First body element; Order fixes the sequence the service reads, so Token stays before
        /// BasePair.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// Second body element, the pair passed as plain text; no format is checked here.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string BasePair;

        public GetDefaultPairSettingsRequest() {
        }

        public GetDefaultPairSettingsRequest(Authenticator Authenticator, string Token, string BasePair) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.BasePair = BasePair;
        }
    }
}
