/*
 * Holds the reply of the GetTechnicalAnalysis call; the single body member is read from inside the
 * GetTechnicalAnalysisResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetTechnicalAnalysis operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalAnalysisResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalAnalysisResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfTechnicalAnalysis GetTechnicalAnalysisResult;

        public GetTechnicalAnalysisResponse() {
        }

        /// <summary>
        /// Sets the result in one step; the empty constructor leaves it null.
        /// </summary>
        public GetTechnicalAnalysisResponse(BlotterOfTechnicalAnalysis GetTechnicalAnalysisResult) {
            this.GetTechnicalAnalysisResult = GetTechnicalAnalysisResult;
        }
    }
}
