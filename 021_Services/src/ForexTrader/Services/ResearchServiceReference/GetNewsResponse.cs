/*
 * Holds the reply of the GetNews call as a wrapped SOAP message, where the single result element
 * sits inside a GetNewsResponse wrapper element in the service's XML namespace.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetNews operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetNewsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetNewsResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfNewsAnalysis GetNewsResult;

        public GetNewsResponse() {
        }

        /// <summary>
        /// Builds the reply with its result in one step; the empty constructor leaves the field
        /// null.
        /// </summary>
        public GetNewsResponse(BlotterOfNewsAnalysis GetNewsResult) {
            this.GetNewsResult = GetNewsResult;
        }
    }
}
