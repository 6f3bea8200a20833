/*
 * Lists candle periods, each with an Index attribute and some with Description display text.
 * Members like Second or HourX12 have no Description. Declaration order fixes the implicit enum
 * values, and Index is a separate numbering that departs from them between HourX8 and Year.
 */
using System.ComponentModel;
using GALVENO.Services.Storage;

namespace SolnoTix.Charts.Services.Enums
{
    /// <summary>
    /// Defines the period type or interval of a candle.
    /// </summary>
    public enum PeriodType
    {
        [Index(0)]
        None,
        
        [Index(1)]
        [Description("Tick")]
        Tick,

        [Index(2)]
        Second,

        [Index(3)]
        SecondX5,

        [Index(4)]
        SecondX10,

        [Index(5)]
        SecondX30,

        [Index(6)]
        [Description("1-Minute")]
        Min,

        [Index(7)]
        [Description("2-Minute")]
        MinX2,

        [Index(8)]
        [Description("3-Minute")]
        MinX3,

        [Index(9)]
        [Description("5-Minute")]
        MinX5,

        [Index(10)]
        [Description("10-Minute")]
        MinX10,

        [Index(11)]
        [Description("15-Minute")]
        MinX15,

        [Index(12)]
        [Description("30-Minute")]
        MinX30,

        [Index(13)]
        [Description("1-Hour")]
        Hour,

        [Index(14)]
        [Description("2-Hour")]
        HourX2,

        [Index(15)]
        [Description("4-Hour")]
        HourX4,

        /// <summary>
        /// HourX8 has implicit value 16, between HourX4 and HourX12, but Index 23, just after
        /// Year's 22. HourX12 through Year each carry an Index one below their value: HourX12 is
        /// value 17 with Index 16, and Day is 18 with 17.
        /// </summary>
        [Index(23)]
        [Description("8-Hour")]
        HourX8,

        [Index(16)]
        HourX12,

        [Index(17)]
        [Description("Daily")]
        Day,

        [Index(18)]
        DayX5,

        [Index(19)]
        [Description("Weekly")]
        Week,

        /// <summary>
        /// DayX10 follows Week in both value and Index, so neither numbering is strictly by
        /// duration.
        /// </summary>
        [Index(20)]
        DayX10,

        [Index(21)]
        [Description("Monthly")]
        Month,

        [Index(22)]
        [Description("Yearly")]
        Year,

        /// <summary>
        /// Periods added after Year: they take the next free Index values, and code that orders
        /// periods by value sees them after Year.
        /// </summary>
        [Index(24)]
        SecondX15,

        [Index(25)]
        [Description("20-Minute")]
        MinX20,

        [Index(26)]
        [Description("3-Hour")]
        HourX3,

        [Index(27)]
        [Description("6-Hour")]
        HourX6,
    }
}
