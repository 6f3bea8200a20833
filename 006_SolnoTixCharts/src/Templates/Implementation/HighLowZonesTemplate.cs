using IxneDor.Collections;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    /// <summary>
    /// Maps each chart period to the higher period whose high/low zone is drawn on it; None means
    /// no zone for that period.
    /// </summary>
    public class HighLowZonesTemplate:IHighLowZonesTemplate
    {
        public SerializableDictionary<PeriodType, PeriodType> Zones { get; set; }
        SerializableDictionary<PeriodType, PeriodType> IHighLowZonesTemplate.Zones { get { return Zones; } }

        public HighLowZonesTemplate()
        {
            // Intraday periods from M5 to H12 use the daily zone, and each longer period uses the
            // next one up. M1 and Y1 have no zone. Periods not listed here have no entry at all.
            Zones = new SerializableDictionary<PeriodType, PeriodType>
            {
                {PeriodType.M1,PeriodType.None},
                {PeriodType.M5,PeriodType.D1},
                {PeriodType.M10,PeriodType.D1},
                {PeriodType.M15,PeriodType.D1},
                {PeriodType.M20,PeriodType.D1},
                {PeriodType.M30,PeriodType.D1},
                {PeriodType.H1,PeriodType.D1},
                {PeriodType.H2,PeriodType.D1},
                {PeriodType.H3,PeriodType.D1},
                {PeriodType.H4,PeriodType.D1},
                {PeriodType.H6,PeriodType.D1},
                {PeriodType.H8,PeriodType.D1},
                {PeriodType.H12,PeriodType.D1},
                {PeriodType.D1,PeriodType.W1},
                {PeriodType.W1,PeriodType.MN},
                {PeriodType.MN,PeriodType.Y1},
                {PeriodType.Y1,PeriodType.None},
            };
        }

    }
}
