/*
 * Shape for deserializing the economic calendar JSON setting: a Data object holding a title and a
 * link.
 */
namespace SolnoTix.Services.Settings.EconomicCalendar
{
    public class EconomicCalendarKvp
    {
        public EconomicCalendarData Data { get; set; }

        public class EconomicCalendarData
        {
            public string Title { get; set; }
            public string Link { get; set; }
        }
    }
}
