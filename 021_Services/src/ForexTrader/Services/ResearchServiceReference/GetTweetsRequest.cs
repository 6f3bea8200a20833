/*
 * Builds the GetTweets request: the Authenticator goes as a SOAP header, and Token (Order 0) and
 * Language (Order 1) go inside the GetTweets wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetTweets operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTweets", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTweetsRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string Token;

        /// <summary>
        /// A free string rather than an enum, so any text is sent unchecked, and null when the
        /// empty constructor is used.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=1)]
        public string Language;

        public GetTweetsRequest() {
        }

        /// <summary>
        /// Parameters follow the Order numbers of the body members.
        /// </summary>
        public GetTweetsRequest(Authenticator Authenticator, string Token, string Language) {
            this.Authenticator = Authenticator;
            this.Token = Token;
            this.Language = Language;
        }
    }
}
