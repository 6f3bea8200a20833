/*
 * Holds the reply of the GetRelatedPairs call; the single body member sits inside the
 * GetRelatedPairsResponse wrapper element.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetRelatedPairs operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetRelatedPairsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetRelatedPairsResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfPair GetRelatedPairsResult;

        public GetRelatedPairsResponse() {
        }

        /// <summary>
        /// Sets the result in one step; the empty constructor leaves it null.
        /// </summary>
        public GetRelatedPairsResponse(BlotterOfPair GetRelatedPairsResult) {
            this.GetRelatedPairsResult = GetRelatedPairsResult;
        }
    }
}
