/*
 * Builds the GetTechnicalOutlook request: the Authenticator goes as a SOAP header, and Token
 * (Order 0) and searchLanguage (Order 1) go inside the GetTechnicalOutlook wrapper.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetTechnicalOutlook operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalOutlook", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalOutlookRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// The language is an enum here, unlike the plain Language string of the tweets request, so
        /// only its defined members can be sent.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public SearchLanguage searchLanguage;

        public GetTechnicalOutlookRequest() {
        }

        /// <summary>
        /// Arguments follow the Order numbers of the body members.
        /// </summary>
        public GetTechnicalOutlookRequest(Authenticator Authenticator, string Token, SearchLanguage searchLanguage) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.searchLanguage = searchLanguage;
        }
    }
}
