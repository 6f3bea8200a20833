/*
 * Reads the GetMarginPipCalculatorWithBaseCurrencyResponse wrapper into a BlotterOfMyAccountRates
 * result, the same reply type as the call without a base currency.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetMarginPipCalculatorWithBaseCurrency operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetMarginPipCalculatorWithBaseCurrencyResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetMarginPipCalculatorWithBaseCurrencyResponse {
        /// <summary>
        /// Output holds MyAccountRates items; when Success is false, ErrorNo and Message describe
        /// the failure instead.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfMyAccountRates GetMarginPipCalculatorWithBaseCurrencyResult;

        public GetMarginPipCalculatorWithBaseCurrencyResponse() {
        }

        public GetMarginPipCalculatorWithBaseCurrencyResponse(BlotterOfMyAccountRates GetMarginPipCalculatorWithBaseCurrencyResult) {
            this.GetMarginPipCalculatorWithBaseCurrencyResult = GetMarginPipCalculatorWithBaseCurrencyResult;
        }
    }
}
