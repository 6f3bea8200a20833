/*
 * Pairs a setter and a getter for one period value.
 */
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Interfaces
{
    public interface IPeriodService
    {
        void SetPeriod(PeriodType period);
        PeriodType GetPeriod();
    }
}
