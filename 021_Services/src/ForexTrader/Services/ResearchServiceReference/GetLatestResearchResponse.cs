/*
 * Reads the GetLatestResearchResponse wrapper of the reply into one BlotterOfCMSResearch result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetLatestResearch operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetLatestResearchResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetLatestResearchResponse {
        /// <summary>
        /// Output holds CMSResearch items, which have no members here; Success tells whether they
        /// can be used.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfCMSResearch GetLatestResearchResult;

        public GetLatestResearchResponse() {
        }

        public GetLatestResearchResponse(BlotterOfCMSResearch GetLatestResearchResult) {
            this.GetLatestResearchResult = GetLatestResearchResult;
        }
    }
}
