/*
 * Reads the GetAutoChartSessionResponse wrapper element of the reply into its one result field.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetAutoChartSession operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetAutoChartSessionResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetAutoChartSessionResponse {
        /// <summary>
        /// Check Success before reading Output; on failure, ErrorNo and Message hold the service's
        /// error.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfAutoCharting GetAutoChartSessionResult;

        /// <summary>
        /// Leaves the result null until the serializer or a caller sets it.
        /// </summary>
        public GetAutoChartSessionResponse() {
        }

        public GetAutoChartSessionResponse(BlotterOfAutoCharting GetAutoChartSessionResult) {
            this.GetAutoChartSessionResult = GetAutoChartSessionResult;
        }
    }
}
