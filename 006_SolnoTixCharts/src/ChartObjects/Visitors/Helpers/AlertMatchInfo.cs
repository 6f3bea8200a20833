/*
 * Pairs a chart object with an array of decimal levels. The object must not be null, while the
 * levels array is stored exactly as given, null included.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.ChartObjects.Visitors.Helpers
{
    public class AlertMatchInfo
    {
        public ChartObjectBase Object { get; private set; }

        public Decimal[] Levels { get; private set; }

        public AlertMatchInfo(ChartObjectBase chartObject, Decimal[] levels)
        {
            if (chartObject == null)
            {
                throw new ArgumentNullException("chartObject");
            }

            Object = chartObject;
            Levels = levels;
        }
    }
}
