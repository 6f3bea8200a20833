/*
 * Holds the reply of the GetTweets call; its one body member is read from inside the
 * GetTweetsResponse wrapper element, and it stays null when the empty constructor is used.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetTweets operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetTweetsResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetTweetsResponse {
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfTweetsEntity GetTweetsResult;

        public GetTweetsResponse() {
        }

        public GetTweetsResponse(BlotterOfTweetsEntity GetTweetsResult) {
            this.GetTweetsResult = GetTweetsResult;
        }
    }
}
