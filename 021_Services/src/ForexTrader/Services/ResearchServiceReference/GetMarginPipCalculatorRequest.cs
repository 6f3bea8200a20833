/*
 * Shapes a GetMarginPipCalculator call: only the Authenticator header and the session Token go
 * out, with the body wrapped in a GetMarginPipCalculator element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetMarginPipCalculator operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetMarginPipCalculator", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetMarginPipCalculatorRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// The only body argument, so the service gets no currency; the WithBaseCurrency variant
        /// adds one.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// Leaves both fields null; set them before sending.
        /// </summary>
        public GetMarginPipCalculatorRequest() {
        }

        public GetMarginPipCalculatorRequest(Authenticator Authenticator, string Token) {
            this.Authenticator = Authenticator;
            this.Token = Token;
        }
    }
}
