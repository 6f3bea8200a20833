/*
 * Holds the reply of the GetTechnicalIndicators call; the one body member is read from inside the
 * GetTechnicalIndicatorsResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetTechnicalIndicators operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalIndicatorsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalIndicatorsResponse {
        /// <summary>
        /// Order 0 and the only body member, so it is the wrapper's sole child.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfTechnicalIndicator GetTechnicalIndicatorsResult;

        public GetTechnicalIndicatorsResponse() {
        }

        public GetTechnicalIndicatorsResponse(BlotterOfTechnicalIndicator GetTechnicalIndicatorsResult) {
            this.GetTechnicalIndicatorsResult = GetTechnicalIndicatorsResult;
        }
    }
}
