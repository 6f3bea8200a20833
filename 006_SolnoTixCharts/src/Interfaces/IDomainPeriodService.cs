/*
 * Stores and returns the chart's domain period as a PeriodType.
 */
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Interfaces
{
    public interface IDomainPeriodService
    {
        void SetDomainPeriod( PeriodType period );
        PeriodType GetDomainPeriod();
    }
}
