/*
 * Builds the GetTechnicalAnalysis request. The Authenticator goes in the SOAP header, and six
 * arguments go inside the GetTechnicalAnalysis wrapper in Order 0 to 5. Token and Quote are text,
 * and the other four are enum-typed filters.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetTechnicalAnalysis operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalAnalysis", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalAnalysisRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Order sets each element's position inside the wrapper, so changing a number reorders the
        /// body as it is sent.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Quote;

        /// <summary>
        /// The short-term filters (Opinion, DeltaST) and the medium-term ones (OpinionMT, DeltaMT)
        /// are distinct enum types, so the compiler stops a value of one being passed for another.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public Opinion opinionST;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public DeltaST deltaST;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=4)]
        public OpinionMT opinionMT;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=5)]
        public DeltaMT deltaMT;

        public GetTechnicalAnalysisRequest() {
        }

        /// <summary>
        /// Takes the parameters in the same sequence as the Order numbers, so arguments and body
        /// elements line up one to one.
        /// </summary>
        public GetTechnicalAnalysisRequest(Authenticator Authenticator, string Token, string Quote, Opinion opinionST, DeltaST deltaST, OpinionMT opinionMT, DeltaMT deltaMT) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Quote = Quote;
            this.opinionST = opinionST;
            this.deltaST = deltaST;
            this.opinionMT = opinionMT;
            this.deltaMT = deltaMT;
        }
    }
}
