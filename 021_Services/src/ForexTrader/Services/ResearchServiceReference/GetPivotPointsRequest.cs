/*
 * Builds the GetPivotPoints request message: the Authenticator travels as a SOAP header, and Token
 * is the only element inside the GetPivotPoints wrapper.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetPivotPoints operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetPivotPoints", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetPivotPointsRequest {
        /// <summary>
        /// Marked as a header and not a body member, so it stays outside the wrapper element and is
        /// not counted in the Order sequence.
        /// </summary>
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        public GetPivotPointsRequest() {
        }

        public GetPivotPointsRequest(Authenticator Authenticator, string Token) {
            this.Authenticator = Authenticator;
            this.Token = Token;
        }
    }
}
