/*
 * Holds the chart's current period, starting at MinX5, and asks the draw requestor for a redraw
 * whenever a period is set, even one equal to the current period; the requestor is required at
 * construction.
 */
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using System;

namespace SolnoTix.Charts.Services
{
    public class PeriodService : IPeriodService
    {
        private readonly IDrawRequestor _drawRequestor;
        private PeriodType _period = PeriodType.MinX5;

        public PeriodService(IDrawRequestor drawRequestor)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }

            _drawRequestor = drawRequestor;
        }

        public void SetPeriod(PeriodType period)
        {
            _period = period;
            _drawRequestor.Redraw();
        }

        public PeriodType GetPeriod()
        {
            return _period;
        }
    }
}
