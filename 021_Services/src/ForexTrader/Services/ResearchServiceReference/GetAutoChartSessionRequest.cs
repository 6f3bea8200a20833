/*
 * Shapes one GetAutoChartSession call into a SOAP message: the body goes inside a
 * GetAutoChartSession wrapper element, and the Authenticator travels as a SOAP header, both in the
 * service's namespace.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetAutoChartSession operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetAutoChartSession", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetAutoChartSessionRequest {
        /// <summary>
        /// Sent in the SOAP header rather than the body; Requests.Authenticator.Instance holds a
        /// header of this type whose UserName and Password stay null until its Set runs.
        /// </summary>
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Session token and the only body element; Requests.Authenticator.Token stays null until
        /// login.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        public GetAutoChartSessionRequest() {
        }

        public GetAutoChartSessionRequest(Authenticator Authenticator, string Token) {
            this.Authenticator = Authenticator;
            this.Token = Token;
        }
    }
}
