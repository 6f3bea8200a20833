/*
 * Builds the GetTechnicalIndicators request. The Authenticator is a SOAP header, and ten body
 * elements follow inside the GetTechnicalIndicators wrapper in Order 0 to 9: Token, Quote, then
 * eight indicator filters, each typed by its own enum.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetTechnicalIndicators operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalIndicators", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalIndicatorsRequest {
        /// <summary>
        /// A header, so it sits outside the wrapper and takes no Order number.
        /// </summary>
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Quote;

        /// <summary>
        /// With the empty constructor, MM50 and RSI30 start at their first member, NULL, because an
        /// enum field defaults to 0; the other filters start at whatever their own enum defines as
        /// 0.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=2)]
        public MM20 MM20;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=3)]
        public MM50 MM50;

        /// <summary>
        /// The field is named MM20_50 while its type is MM2050, so the body element is MM20_50
        /// unless the attribute sets another name.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=4)]
        public MM2050 MM20_50;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=5)]
        public MACDSL MACDSL;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=6)]
        public MACD0 MACD0;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=7)]
        public Bollinger Bollinger;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=8)]
        public RSI70 RSI70;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=9)]
        public RSI30 RSI30;

        public GetTechnicalIndicatorsRequest() {
        }

        /// <summary>
        /// Parameters follow the Order numbers 0 to 9 after the header, so each argument fills the
        /// body element at the same position.
        /// </summary>
        public GetTechnicalIndicatorsRequest(Authenticator Authenticator, string Token, string Quote, MM20 MM20, MM50 MM50, MM2050 MM20_50, MACDSL MACDSL, MACD0 MACD0, Bollinger Bollinger, RSI70 RSI70, RSI30 RSI30) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Quote = Quote;
            this.MM20 = MM20;
            this.MM50 = MM50;
            this.MM20_50 = MM20_50;
            this.MACDSL = MACDSL;
            this.MACD0 = MACD0;
            this.Bollinger = Bollinger;
            this.RSI70 = RSI70;
            this.RSI30 = RSI30;
        }
    }
}
