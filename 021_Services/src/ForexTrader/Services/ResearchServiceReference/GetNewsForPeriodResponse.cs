/*
 * Reads the GetNewsForPeriodResponse wrapper of the reply into a single BlotterOfNewsAnalysis
 * result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetNewsForPeriod operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetNewsForPeriodResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetNewsForPeriodResponse {
        /// <summary>
        /// Field name and Order 0 must match the element inside the wrapper, or the serializer
        /// leaves this null.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfNewsAnalysis GetNewsForPeriodResult;

        public GetNewsForPeriodResponse() {
        }

        public GetNewsForPeriodResponse(BlotterOfNewsAnalysis GetNewsForPeriodResult) {
            this.GetNewsForPeriodResult = GetNewsForPeriodResult;
        }
    }
}
