/*
 * Holds the reply of the GetPivotPoints call; the single body member is read from inside the
 * GetPivotPointsResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetPivotPoints operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetPivotPointsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetPivotPointsResponse {
        /// <summary>
        /// Order 0 with no other body member, so this element is the wrapper's only child.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfPivotPoints GetPivotPointsResult;

        public GetPivotPointsResponse() {
        }

        public GetPivotPointsResponse(BlotterOfPivotPoints GetPivotPointsResult) {
            this.GetPivotPointsResult = GetPivotPointsResult;
        }
    }
}
