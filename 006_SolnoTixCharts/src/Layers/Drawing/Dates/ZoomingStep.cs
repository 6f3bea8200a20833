/*
 * Pairs a next period with a decimal transition factor; both are read-only once the constructor
 * sets them.
 */
using System;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Layers.Drawing.Dates
{
    class ZoomingStep
    {
        public PeriodType NextPeriod { get; }
        public Decimal TransitionFactor { get; }

        public ZoomingStep(PeriodType next, Decimal factor)
        {
            NextPeriod = next;
            TransitionFactor = factor;
        }
    }
}
