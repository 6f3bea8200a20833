using System;
using SolnoTix.Services.Settings;

namespace SolnoTix.Services.Settings.EconomicCalendar
{
    public class EconomicCalendarValidator : IEconomicCalendarValidator
    {
        /// <summary>
        /// A null object or null Data fails validation rather than throwing.
        /// </summary>
        public bool Validate(EconomicCalendarKvp economicCalendar)
        {
            // We are valid if all the required data is present
            return (economicCalendar?.Data != null
                    && !String.IsNullOrWhiteSpace(economicCalendar.Data.Link)
                    && !String.IsNullOrWhiteSpace(economicCalendar.Data.Title));
        }
    }
}
