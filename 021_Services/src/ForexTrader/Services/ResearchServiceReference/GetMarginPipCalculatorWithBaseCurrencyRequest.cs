/*
 * Shapes a GetMarginPipCalculatorWithBaseCurrency call: it matches GetMarginPipCalculatorRequest
 * but adds baseCurrency as a second body element after Token, all wrapped in a
 * GetMarginPipCalculatorWithBaseCurrency element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetMarginPipCalculatorWithBaseCurrency operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetMarginPipCalculatorWithBaseCurrency", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetMarginPipCalculatorWithBaseCurrencyRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// The lower-case name is written as the element name as it stands; the currency text is
        /// passed on unchecked.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string baseCurrency;

        public GetMarginPipCalculatorWithBaseCurrencyRequest() {
        }

        /// <summary>
        /// Argument order matches the body Order values, with the header first.
        /// </summary>
        public GetMarginPipCalculatorWithBaseCurrencyRequest(Authenticator Authenticator, string Token, string baseCurrency) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.baseCurrency = baseCurrency;
        }
    }
}
