/*
 * Yes-or-no check on an economic-calendar key-value setting.
 */
namespace SolnoTix.Services.Settings.EconomicCalendar
{
    public interface IEconomicCalendarValidator
    {
        bool Validate(EconomicCalendarKvp economicCalendar);
    }
}
