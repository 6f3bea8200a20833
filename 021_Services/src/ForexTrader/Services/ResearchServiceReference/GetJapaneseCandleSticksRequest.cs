/*
 * Shapes a GetJapaneseCandleSticks call: the Authenticator rides in the SOAP header, and the body,
 * wrapped in a GetJapaneseCandleSticks element, carries Token, Quote, Candlestick and Opinion in
 * that order.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetJapaneseCandleSticks operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetJapaneseCandleSticks", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetJapaneseCandleSticksRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        /// <summary>
        /// Session token, first in the body; Requests.Authenticator.Token is null until login.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// Instrument to look up, sent as plain text in second place.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Quote;

        /// <summary>
        /// Orders 2 and 3 put this field and Opinion after Quote; renumbering them changes the
        /// message the service receives.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public JapaneseCandleSticks Candlestick;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public Opinion Opinion;

        public GetJapaneseCandleSticksRequest() {
        }

        /// <summary>
        /// Sets every field at once; the argument order follows the body's Order values, with the
        /// header first.
        /// </summary>
        public GetJapaneseCandleSticksRequest(Authenticator Authenticator, string Token, string Quote, JapaneseCandleSticks Candlestick, Opinion Opinion) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Quote = Quote;
            this.Candlestick = Candlestick;
            this.Opinion = Opinion;
        }
    }
}
