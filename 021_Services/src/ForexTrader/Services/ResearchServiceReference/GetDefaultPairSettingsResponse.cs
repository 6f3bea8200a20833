/*
 * Reads the GetDefaultPairSettingsResponse wrapper of the reply into a single
 * BlotterOfMyAccountRates result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetDefaultPairSettings operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetDefaultPairSettingsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetDefaultPairSettingsResponse {
        /// <summary>
        /// Holds MyAccountRates items in Output along with Success, ErrorNo and Message; the same
        /// reply type comes back from both margin pip calculator operations.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfMyAccountRates GetDefaultPairSettingsResult;

        public GetDefaultPairSettingsResponse() {
        }

        public GetDefaultPairSettingsResponse(BlotterOfMyAccountRates GetDefaultPairSettingsResult) {
            this.GetDefaultPairSettingsResult = GetDefaultPairSettingsResult;
        }
    }
}
