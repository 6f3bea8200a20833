/*
 * Defines option-expiry filters, one daily filter plus one per calendar month, and maps each to a
 * three-letter text suffix. Monthly filters use a fixed table. The daily filter resolves to the
 * current weekday, so its suffix changes from day to day.
 */
using System;
using System.Collections.Generic;

namespace SolnoTix.TerminalModule.ViewModels
{
    public enum OptionFilter
    {
        Daily,
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    public static class OptionFilterExtensions
    {
        private static readonly Dictionary<OptionFilter, string> MonthlyPostfix = new
            Dictionary<OptionFilter, string>
        {
            {OptionFilter.January,  "Jan"},
            {OptionFilter.February,  "Feb"},
            {OptionFilter.March,  "Mar"},
            {OptionFilter.April,  "Apr"},
            {OptionFilter.May,  "May"},
            {OptionFilter.June,  "Jun"},
            {OptionFilter.July,  "Jul"},
            {OptionFilter.August,  "Aug"},
            {OptionFilter.September,  "Sep"},
            {OptionFilter.October,  "Oct"},
            {OptionFilter.November,  "Nov"},
            {OptionFilter.December,  "Dec"}
        };

        private static readonly Dictionary<DayOfWeek, string> DailyPostfix = new Dictionary<DayOfWeek, string>
        {
            {DayOfWeek.Monday, "Mon"},
            {DayOfWeek.Tuesday, "Tue"},
            {DayOfWeek.Wednesday, "Wed"},
            {DayOfWeek.Thursday, "Thu"},
            {DayOfWeek.Friday, "Fri"},
            {DayOfWeek.Saturday, "Sat"},
            {DayOfWeek.Sunday, "Sun"},
        };

        /// <summary>
        /// For Daily, the suffix comes from today's weekday in UTC rather than local time, so near
        /// midnight it can differ from the user's local day; a UTC Friday yields "Fri". Every other
        /// value is looked up in the month table, and a value missing from it throws
        /// KeyNotFoundException.
        /// </summary>
        public static string GetPostfix(this OptionFilter filter)
        {
            switch(filter)
            {
                case OptionFilter.Daily:
                    return DailyPostfix[DateTime.UtcNow.DayOfWeek];
                default:
                    return MonthlyPostfix[filter];
            }
        }
    }
}
