/*
 * Unwraps the GetEconomicCalendarByProductForPeriodResponse element into one
 * BlotterOfEconodayResearch result; only the wrapper name and field name set it apart from the
 * other two economic calendar replies.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetEconomicCalendarByProductForPeriod operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByProductForPeriodResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetEconomicCalendarByProductForPeriodResponse {
        /// <summary>
        /// Stays null if the reply carries no result element inside the wrapper.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfEconodayResearch GetEconomicCalendarByProductForPeriodResult;

        /// <summary>
        /// Leaves the result null until the serializer or a caller sets it.
        /// </summary>
        public GetEconomicCalendarByProductForPeriodResponse() {
        }

        public GetEconomicCalendarByProductForPeriodResponse(BlotterOfEconodayResearch GetEconomicCalendarByProductForPeriodResult) {
            this.GetEconomicCalendarByProductForPeriodResult = GetEconomicCalendarByProductForPeriodResult;
        }
    }
}
