/*
 * Reads the GetMarginPipCalculatorResponse wrapper of the reply into a single
 * BlotterOfMyAccountRates result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetMarginPipCalculator operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetMarginPipCalculatorResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetMarginPipCalculatorResponse {
        /// <summary>
        /// Same reply type as GetDefaultPairSettings and the base currency variant; check Success
        /// before reading Output.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfMyAccountRates GetMarginPipCalculatorResult;

        public GetMarginPipCalculatorResponse() {
        }

        public GetMarginPipCalculatorResponse(BlotterOfMyAccountRates GetMarginPipCalculatorResult) {
            this.GetMarginPipCalculatorResult = GetMarginPipCalculatorResult;
        }
    }
}
