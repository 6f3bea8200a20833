/*
 * Reads the GetNewsByProductResponse wrapper of the reply into a single BlotterOfNewsAnalysis
 * result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetNewsByProduct operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetNewsByProductResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetNewsByProductResponse {
        /// <summary>
        /// Shares its result type with GetNewsForPeriod, so both news replies can be handled alike.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfNewsAnalysis GetNewsByProductResult;

        public GetNewsByProductResponse() {
        }

        public GetNewsByProductResponse(BlotterOfNewsAnalysis GetNewsByProductResult) {
            this.GetNewsByProductResult = GetNewsByProductResult;
        }
    }
}
