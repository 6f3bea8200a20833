/*
 * Receives the reply of the GetServerTime call, reading the wrapped body into one DateTime.
 */
namespace ForexTrader.Services.AuthenticationServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetServerTime operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetServerTimeResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetServerTimeResponse {
        /// <summary>
        /// DateTime is a value type, so the empty constructor leaves this at DateTime.MinValue,
        /// never null.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public System.DateTime GetServerTimeResult;

        public GetServerTimeResponse() {
        }

        public GetServerTimeResponse(System.DateTime GetServerTimeResult) {
            this.GetServerTimeResult = GetServerTimeResult;
        }
    }
}
