/*
 * Holds the reply of the StopAllTwitterServices call; its one body member is read from inside the
 * StopAllTwitterServicesResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the StopAllTwitterServices operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="StopAllTwitterServicesResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class StopAllTwitterServicesResponse {
        /// <summary>
        /// A plain string, unlike the blotter results the other replies carry, so callers get text
        /// and no list of items.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public string StopAllTwitterServicesResult;

        public StopAllTwitterServicesResponse() {
        }

        public StopAllTwitterServicesResponse(string StopAllTwitterServicesResult) {
            this.StopAllTwitterServicesResult = StopAllTwitterServicesResult;
        }
    }
}
