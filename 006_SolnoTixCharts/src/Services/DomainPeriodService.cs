/*
 * Stores the chart's domain period, starting at the default value of PeriodType, and requests a
 * redraw on every set.
 */
using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Services
{
    public class DomainPeriodService : IDomainPeriodService
    {
        internal static readonly PeriodType DefaultPeriod = default(PeriodType);
        private readonly IDrawRequestor _drawRequestor;
        private PeriodType _domain = DefaultPeriod;

        public DomainPeriodService(IDrawRequestor drawRequestor)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException(nameof(drawRequestor));
            }
            _drawRequestor = drawRequestor;
        }

        public void SetDomainPeriod(PeriodType period)
        {
            _domain = period;
            // A redraw is requested even when the new period equals the current one.
            _drawRequestor.Redraw();
        }

        public PeriodType GetDomainPeriod()
        {
            return _domain;
        }
    }
}
