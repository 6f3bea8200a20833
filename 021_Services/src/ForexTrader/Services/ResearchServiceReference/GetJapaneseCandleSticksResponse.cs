/*
 * Reads the GetJapaneseCandleSticksResponse wrapper of the reply into one BlotterOfCandleSticks
 * result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetJapaneseCandleSticks operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetJapaneseCandleSticksResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetJapaneseCandleSticksResponse {
        /// <summary>
        /// Output holds CandleSticks items, which have no members here, so only their count and the
        /// Success, ErrorNo and Message fields carry data.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfCandleSticks GetJapaneseCandleSticksResult;

        public GetJapaneseCandleSticksResponse() {
        }

        public GetJapaneseCandleSticksResponse(BlotterOfCandleSticks GetJapaneseCandleSticksResult) {
            this.GetJapaneseCandleSticksResult = GetJapaneseCandleSticksResult;
        }
    }
}
