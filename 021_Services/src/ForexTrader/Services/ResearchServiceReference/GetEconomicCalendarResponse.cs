/*
 * Reads the GetEconomicCalendarResponse wrapper of the reply into a BlotterOfEconodayResearch
 * result.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetEconomicCalendar operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetEconomicCalendarResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetEconomicCalendarResponse {
        /// <summary>
        /// Field name and Order 0 must match the element inside the wrapper, or the serializer
        /// leaves it null.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfEconodayResearch GetEconomicCalendarResult;

        public GetEconomicCalendarResponse() {
        }

        public GetEconomicCalendarResponse(BlotterOfEconodayResearch GetEconomicCalendarResult) {
            this.GetEconomicCalendarResult = GetEconomicCalendarResult;
        }
    }
}
