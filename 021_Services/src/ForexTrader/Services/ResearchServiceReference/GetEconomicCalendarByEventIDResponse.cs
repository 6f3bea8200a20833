/*
 * Reads the GetEconomicCalendarByEventIDResponse wrapper element of the reply into its one result
 * field, in the service's namespace.
 */
namespace ForexTrader.Services.ResearchServiceReference {
    using System.ServiceModel;

    /// <summary>
    /// Reply of the GetEconomicCalendarByEventID operation.
    /// </summary>
    [MessageContractAttribute(WrapperName="GetEconomicCalendarByEventIDResponse", WrapperNamespace="www.CyvaVia.com.WebServices", IsWrapped=true)]
    public class GetEconomicCalendarByEventIDResponse {
        /// <summary>
        /// Same result type as GetEconomicCalendar and GetEconomicCalendarByProductForPeriod, so
        /// code reading any of the three replies can share handling.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="www.CyvaVia.com.WebServices", Order=0)]
        public BlotterOfEconodayResearch GetEconomicCalendarByEventIDResult;

        public GetEconomicCalendarByEventIDResponse() {
        }

        public GetEconomicCalendarByEventIDResponse(BlotterOfEconodayResearch GetEconomicCalendarByEventIDResult) {
            this.GetEconomicCalendarByEventIDResult = GetEconomicCalendarByEventIDResult;
        }
    }
}
