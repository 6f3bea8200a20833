/*
 * Holds a table that pairs each chart PeriodType with another PeriodType, exposed unchanged
 * through IHighLowZonesTemplate; the constructor fills in the default pairs.
 */
using IxneDor.Collections;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation
{
    public class HighLowZonesTemplate:IHighLowZonesTemplate
    {
        public SerializableDictionary<PeriodType, PeriodType> Zones { get; set; }
        SerializableDictionary<PeriodType, PeriodType> IHighLowZonesTemplate.Zones { get { return Zones; } }

        public HighLowZonesTemplate()
        {
            // Every period from MinX5 to HourX12 pairs with Day, and each longer period steps up
            // one level: a 15-minute chart maps to Day, Day to Week, Week to Month and Month to
            // Year. Min and Year map to None, and a PeriodType not listed has no entry at all.
            Zones = new SerializableDictionary<PeriodType, PeriodType>
            {
                {PeriodType.Min,PeriodType.None},
                {PeriodType.MinX5,PeriodType.Day},
                {PeriodType.MinX10,PeriodType.Day},
                {PeriodType.MinX15,PeriodType.Day},
                {PeriodType.MinX20,PeriodType.Day},
                {PeriodType.MinX30,PeriodType.Day},
                {PeriodType.Hour,PeriodType.Day},
                {PeriodType.HourX2,PeriodType.Day},
                {PeriodType.HourX3,PeriodType.Day},
                {PeriodType.HourX4,PeriodType.Day},
                {PeriodType.HourX6,PeriodType.Day},
                {PeriodType.HourX8,PeriodType.Day},
                {PeriodType.HourX12,PeriodType.Day},
                {PeriodType.Day,PeriodType.Week},
                {PeriodType.Week,PeriodType.Month},
                {PeriodType.Month,PeriodType.Year},
                {PeriodType.Year,PeriodType.None},
            };
        }

    }
}
