/*
 * Shapes a GetLatestResearch call: the Authenticator goes in the SOAP header, and Token then
 * iLookup form the body inside a GetLatestResearch wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetLatestResearch operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetLatestResearch", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetLatestResearchRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// Second body element; the field name iLookup is also the element name the serializer
        /// writes, so renaming it changes the message.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public ResearchLookup iLookup;

        public GetLatestResearchRequest() {
        }

        /// <summary>
        /// Sets all three fields; the argument order follows the header first, then the body's
        /// Order values.
        /// </summary>
        public GetLatestResearchRequest(Authenticator Authenticator, string Token, ResearchLookup iLookup) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.iLookup = iLookup;
        }
    }
}
