/*
 * Loads economic calendar entries for a date range from the research service and maps each raw
 * record into an EconomicCalendarData with a UTC release time and display-ready strings.
 */
using System;
using System.Globalization;
using System.Linq;
using ForexTrader.Services.Data;
using ForexTrader.Services.ResearchServiceReference;
using IxneDor.DateTimeManagement;
using IxneDor.Helpers;
using IxneDor.Logging;

namespace ForexTrader.Services.Requests
{
    public class GetEconomicCalendarForPeriodRequests : ResearchRequestBase<EconomicCalendarData[]>
    {
        public DateTime StartTime{get;set;}
        public DateTime EndTime { get; set; }


        public GetEconomicCalendarForPeriodRequests(ILogger loggerFacade)
            :base(loggerFacade)
        {
        }


        protected override EconomicCalendarData[] InvokeService(ResearchServiceSoapClient client)
        {
             // Adding a day and then subtracting one tick moves EndTime to the last tick before
             // the next day, so an EndTime at 00:00 becomes 23:59:59.9999999 and that whole day is
             // covered.
             return client.GetEconomicCalendarForPeriod(Authenticator.Instance, Authenticator.Token, StartTime, EndTime.AddDays(1).AddTicks(-1),0).Output
                .Select(CreateElement)
                .ToArray();
        }

        private EconomicCalendarData CreateElement(EconodayResearch data)
        {
            
            // ParseExact throws on any release time not in the invariant M/d/yyyy h:mm:ss tt form,
            // which aborts the whole ToArray. Actual, previous and consensus values share prefix0
            // and suffix0, so prefix "$", actual "1.2" and suffix "B" give "$1.2B", and null parts
            // format as empty.
            return new EconomicCalendarData(
                TimeConverter.ConvertGMTtoUTC(
                    DateTime.ParseExact(data.cReleased_On_GMT, "M/d/yyyy h:mm:ss tt",
                                        CultureInfo.InvariantCulture)),
                string.Format("{0}:{1}", data.cCountry, data.cName), 
                EnumHelper.GetDescription(EnumHelper.Parse<Impact>(data.cImpact), false),
                string.Format("{0}{1}{2}", data.cPrefix0, data.cActual0,data.cSuffix0), 
                string.Format("{0}{1}{2}", data.cPrefix0, data.cPrevious0, data.cSuffix0), 
                string.Format("{0}{1}{2}", data.cPrefix0, data.cConsensus0, data.cSuffix0),
                data.cDefination,
                data.cDescription
                );

        }
    }
}
