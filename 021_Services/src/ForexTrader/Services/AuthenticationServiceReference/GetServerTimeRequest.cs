namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Message of the GetServerTime operation: the authentication header and the operation's arguments.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetServerTime", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetServerTimeRequest {
        [MessageHeaderAttribute(Namespace="www.CyvaVia.com.WebServices")]
        public Authenticator Authenticator;

        public GetServerTimeRequest() {
        }

        public GetServerTimeRequest(Authenticator Authenticator) {
            this.Authenticator = Authenticator;
        }
    }
}
