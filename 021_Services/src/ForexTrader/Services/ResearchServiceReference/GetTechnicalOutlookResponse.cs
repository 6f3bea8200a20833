/*
 * Holds the reply of the GetTechnicalOutlook call; the single body member is read from inside the
 * GetTechnicalOutlookResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetTechnicalOutlook operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTechnicalOutlookResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTechnicalOutlookResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfTechnicalOutlook GetTechnicalOutlookResult;

        public GetTechnicalOutlookResponse() {
        }

        /// <summary>
        /// Sets the result in one step; the empty constructor leaves it null.
        /// </summary>
        public GetTechnicalOutlookResponse(BlotterOfTechnicalOutlook GetTechnicalOutlookResult) {
            this.GetTechnicalOutlookResult = GetTechnicalOutlookResult;
        }
    }
}
