/*
 * Draws pivot-point overlays whose levels restart on a 24-hour, weekly or monthly cycle. The
 * monthly and weekly calculators find where each cycle starts, along with the previous cycle's
 * high, low and close. Each indicator's OnInitialize creates a calculator with CreateIndicator,
 * copies its own timing parameters into it, and stores it in Calculator; the support and
 * resistance formulas belong to the base indicator classes, so the plain and Fibonacci monthly
 * indicators share one calculator type. Inside a calculator, OnCalculate runs per bar index and
 * builds a chain of series: a raw cycle flag, a single start-bar signal, a bar count since that
 * start, the length of the last finished cycle, then the held high, low and close that give
 * PivotPoint. Several steps read values already written at index + 1, so bar index + 1 must be
 * calculated before bar index.
 */
namespace SolnoTix.Algo.Indicators
{
    using System;
    using SolnoTix.Algo.Attributes;
    using System.ComponentModel;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Utilities;

    // Pivot Points - 24-Hour Cycle
    [Indicator(
        "Pivot Points - 24-Hour Cycle",
        "{D0E83D38-2E33-4721-9062-CCC4138F2B35}",
        Description = @"
Pivot Points - 24-Hour Cycle

Overview

Pivot points consist of a central pivot level surrounded by three support levels below it and three resistance levels above it. Pivot points were originally used by floor traders on equity and futures exchanges because they provided a quick way for those traders to get a general idea of how the market was moving during the course of the day using only a few simple calculations. However, over time pivot points have also proved exceptionally useful in other markets as well. 

One of the reasons that pivot points are now so popular is because they are considered a ""leading"" (or predictive) indicator rather than a lagging indicator. All that is required to calculate the pivot points for the upcoming (current) trading day is the previous day's high, low, and close prices. 

The 24-hour cycle pivot points in this indicator are calculated according to the following formulas:

Pivot Point for Current 24-Hour Cycle = (High(Previous 24-Hour Cycle) + Low(Previous 24-Hour Cycle) + Close(Previous 24-Hour Cycle)) / 3

The central pivot point can then be used to calculate the support and resistance levels as follows:

Resistance 1 = (2 * Pivot Point) - Low(Previous 24-Hour Cycle)
Support 1 = (2 * Pivot Point) - High(Previous 24-Hour Cycle)

Resistance 2 = (Pivot Point - Support 1) + Resistance 1
Support 2 = Pivot Point - (Resistance 1 - Support 1)

Resistance 3 = (Pivot Point - Support 2) + Resistance 2
Support 3 = Pivot Point - (Resistance 2 - Support 2)

Support and resistance mid-levels that are calculated as follows:

Resistance Mid-Level 1 = (Pivot Point + Resistance 1) / 2
Support Mid-Level 1 = (Pivot Point + Support 1) / 2

Resistance Mid-Level 2 = (Resistance 1 + Resistance 2) / 2
Support Mid-Level 2 = (Support 1 + Support 2) / 2

Resistance Mid-Level 3 = (Resistance 2 + Resistance 3) / 2
Support Mid-Level 3 = (Support 2 + Support 3) / 2

Interpretation

Pivot point levels can be used in many different ways. Here are a few of the most common methods for utilizing them.

Trend Direction Determined by Pivot Point: Combined with other technical analysis techniques such as overbought/oversold oscillators, volatility measurements, etc., the central pivot point may be useful in determining the general trending direction of the market. Trades are only taken in the direction of the trend. Buy trades occur only when the price is above the central pivot point and sell trades occur only when the price is below the central pivot point.

Price Breakouts: When trading price breakouts, a buy signal occurs when the price breaks up through the central pivot point or one of the resistance levels (typically Resistance 1). A sell signal occurs when price breaks down through the central pivot point or one of the support levels (typically Support 1).

Price Reversals: When trading price reversals, a buy signal occurs when the price moves towards a support level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction. A sell signal occurs when the price moves towards a resistance level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction.

Stop loss and/or Limit Profit Values Determined by Support/Resistance Levels: The central pivot point and its support and resistance levels may be potentially helpful in determining suitable stop loss and/or limit profit placements. For example, if trading a long breakout above the Resistance 1 level it may be reasonable to position a stop loss order just below the central pivot point and one or more limit profit(s) orders at the Resistance 2 and/or Resistance 3 levels.

Implementation

This Pivot Points indicator calculates the pivot points using a 24-hour cycle that resets at the specified predetermined time each day. 

The Calculation Time (Hour/Minute) is defined using a 24-hour clock (AM/PM is not used). For example, setting the Calculation Hour equal to 9 and the Calculation Minute to 00 recalculates the pivot points each day at 9:00 AM while setting the Calculation Hour equal to 17 and the Calculation Minute to 30 recalculates the pivot points each day at 5:30PM.

The Pivot Point indicator uses the date/time stamp values of the bars (candles) in the chart interval it is attached it. Therefore, it is important that the Calculation Time (Hour/Minute) properties chosen correlate to the chart interval’s available bar (candle) date/time values. 

For example, setting the Calculation Hour equal to an odd hour value (i.e. 1, 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, and 23) is not acceptable on a 2-Hour chart interval because the bar (candle) date/time stamps in that interval are only even hour values (i.e. 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, and 22). 

The same principle applies to the Calculation Minute property. For example, setting this property to any value other than 0 while the indicator is attached to a 1-Hour, 2-Hour, or 4-Hour chart interval is not acceptable because all bars (candles) in those chart intervals have date/time stamps minute values of :00.

If the Pivot Points indicator’s lines does not display on your chosen chart and you are certain that your chosen Calculation Time (Hour/Minute) values are appropriate then you may need to increase the number of bars (candles) that the platform loads into its chart windows. 

The recommended # of bars for each chart interval is as follows:

Tick = N/A (#exceeds maximum bars available)
1MIN = N/A (#exceeds maximum bars available)
2MIN, 3MIN = 1,500+
5MIN = 750+
10MIN, 15MIN, 30MIN = 300+
1HR, 2HR, 4HR = 250+
Daily = N/A (not designed for use on this interval)
Weekly = N/A (not designed for use on this interval)
Monthly = N/A (not designed for use on this interval)
Yearly = N/A (not designed for use on this interval)
",
        Format = @"Pivot Points - 24-Hour Cycle (Calculation Time: %CalculationHour%:%CalculationMinute%)
PP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%
S1 = %Support1%, S2 = %Support2%, S3 = %Support3%",
        IsOverlay = true)]
    public class PivotPoints24HourCycleIndicator : PivotPointsBaseIndicator
    {
        // Hour of the daily reset on a 24-hour clock; with the default 0 and a CalculationMinute
        // of 0 the cycle starts at 00:00. Its value is copied into the calculator when
        // OnInitialize runs.
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationHour { get; set; }

        // Minute of the daily reset, paired with CalculationHour; like the hour, it is handed to
        // the calculator in OnInitialize and not read anywhere else in this class.
        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        // Creates the 24-hour calculator and passes both time parameters through the initializer
        // callback; the calculator decides where each cycle begins, and this class only keeps the
        // result in Calculator.
        protected override void OnInitialize()
        {
            Calculator = CreateIndicator<PivotPoints24HourCycleCalculator>(i =>
            {
                i.CalculationHour = CalculationHour;
                i.CalculationMinute = CalculationMinute;
            });
        }
    }

    /// <summary>
    /// Monthly cycles: a cycle starts on the bar whose calendar month differs from the bar at index
    /// + 1, and PivotPoint for that cycle is built from the high, low and close of the cycle before
    /// it. The series CalculationTimeSource, CalculationTime, the look-back counts, H, L, C and
    /// PivotPoint are written here but declared in PivotPointsCalculatorBase; only the Tmp series
    /// are declared in this class.
    /// </summary>
    internal class PivotPointsMonthlyCycleCalculator : PivotPointsCalculatorBase
    {
        /// <summary>
        /// Works one bar at a time; because it reads CalculateLookBackPeriods, Tmp3, Tmp4 and _c at
        /// index + 1, a bar's result is only right once its neighbour at index + 1 has been
        /// computed.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            // The last index has no bar at index + 1 to compare against, so it is flagged 0
            // instead of reading past the end of the series. Elsewhere the flag is 1 when this
            // bar's month differs from the month of the bar at index + 1, e.g. a bar dated in
            // March next to one dated in February; every other bar in a month gives 0.
            CalculationTimeSource[index] = index != CalculationTimeSource.Count - 1 ? LogicalExtension.NotEqual(All.GetDate(index).Month, All.GetDate(index + 1).Month) : 0;
            // Cross of the flag against Series05 turns it into the start signal CalculationTime,
            // which every ValueWhen below waits for before it takes a new value.
            CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);

            // Count of bars since the most recent start bar; it climbs through the month and drops
            // back at the next start.
            CalculateLookBackPeriods[index] = All.BarsSince(CalculationTime, index);

            // Tmp2 is the count at index + 1 plus one. On a start bar this is the length of the
            // cycle that just ended: if the count reached 19 on the last February bar and falls to
            // 0 on the first March bar, Tmp2 there is 20.
            Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
            // LookBackPeriods keeps the Tmp2 value from the latest bar where Series05 crosses
            // CalculateLookBackPeriods, which is where the count drops back at a start, so it
            // holds the length of the last finished cycle (20 in the example above) until the next
            // start.
            LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));

            // Before any cycle has finished, LookBackPeriods is NaN and the period falls back to
            // 0; otherwise the cast truncates it to a whole bar count.
            var period = double.IsNaN(LookBackPeriods[index])
                ? 0
                : (int)LookBackPeriods[index];

            // Tmp3 is All.HHV over _h for period bars ending at index; HSource then takes the
            // value computed at index + 1, so the high captured on a start bar does not include
            // that start bar's own high.
            Tmp3[index] = All.HHV(_h, index, period);
            HSource[index] = Tmp3[index + 1];
            // H keeps the HSource value from the latest start bar, so it stays fixed through the
            // month and changes only at the next start.
            H[index] = All.ValueWhen(HSource, index, 1, i => CalculationTime[i]);

            // Same steps as the high, using All.LLV on _l; Tmp41 is the copy of Tmp4 shifted by
            // one bar that the ValueWhen below reads.
            Tmp4[index] = All.LLV(_l, index, period);
            Tmp41[index] = Tmp4[index + 1];
            L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);

            // Close of the bar at index + 1; taken on a start bar it is the last close of the
            // finished month, and C holds it until the next start.
            Tmp5[index] = _c[index + 1];
            C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);

            // Plain average of the three held values in floating point, e.g. H 110, L 90 and C 100
            // give a pivot of 100.
            PivotPoint[index] = (H[index] + L[index] + C[index]) / 3;
        }

        // Variables
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp2 { get; set; }
        /// <summary>
        /// Tmp3 and Tmp4 hold the unshifted window high and low; they are read back only at index +
        /// 1, into HSource and Tmp41.
        /// </summary>
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp3 { get; set; }
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp4 { get; set; }
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp41 { get; set; }
        /// <summary>
        /// Tmp5 holds the close of the bar at index + 1 and is read only through the ValueWhen that
        /// fills C.
        /// </summary>
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp5 { get; set; }
    }

    // Pivot Points - Monthly Cycle - Fibonacci Ratios
    [Indicator(
        "Pivot Points - Monthly Cycle - Fibonacci Ratios",
        "{33DF39C3-5D5A-4CCF-9653-E19E810BE003}",
        Description = @"
Pivot Points - Monthly Cycle - Fibonacci Ratios

Overview

Pivot points consist of a central pivot level surrounded by three support levels below it and three resistance levels above it. This pivot points indicator replaces the traditional formulas used to calculate the support and resistance levels with Fibonacci-based formulas. Pivot points (calculated using the traditional formulas) were originally used by floor traders on equity and futures exchanges because they provided a quick way for those traders to get a general idea of how the market was moving during the course of the day using only a few simple calculations. However, over time pivot points have also proved exceptionally useful in other markets as well. 

One of the reasons that pivot points are now so popular is because they are considered a ""leading"" (or predictive) indicator rather than a lagging indicator. All that is required to calculate the pivot points for the upcoming (current) trading month is the previous month's high, low, and close prices.

The monthly cycle pivot points in this indicator are calculated according to the following formulas:

Pivot Point for Current Monthly Cycle = (High(Previous Monthly Cycle) + Low(Previous Monthly Cycle) + Close(Previous Monthly Cycle)) / 3

With the central pivot point level already calculated, the support and resistance levels are determined by calculating the previous cycle's high/low price range along with several Fibonacci-based percentages of that price range and then adding those % values to (for resistance levels) or subtracting those % values from (for support levels) the central pivot point. The support levels' and resistance levels' formulas are as follows:

Resistance 1 = Pivot Point + ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 0.382)
Support 1 = Pivot Point - ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 0.382)

Resistance 2 = Pivot Point + ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 0.618)
Support 2 = Pivot Point - ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 0.618)

Resistance 3 = Pivot Point + ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 1.000)
Support 3 = Pivot Point - ((High(Previous Monthly Cycle) - Low(Previous Monthly Cycle)) * 1.000)

Interpretation

Pivot point levels can be used in many different ways. Here are a few of the most common methods for utilizing them.

Trend Direction Determined by Pivot Point: Combined with other technical analysis techniques such as overbought/oversold oscillators, volatility measurements, etc., the central pivot point may be useful in determining the general trending direction of the market. Trades are only taken in the direction of the trend. Buy trades occur only when the price is above the central pivot point and sell trades occur only when the price is below the central pivot point.

Price Breakouts: When trading price breakouts, a buy signal occurs when the price breaks up through the central pivot point or one of the resistance levels (typically Resistance 1). A sell signal occurs when price breaks down through the central pivot point or one of the support levels (typically Support 1).

Price Reversals: When trading price reversals, a buy signal occurs when the price moves towards a support level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction. A sell signal occurs when the price moves towards a resistance level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction.

Stop loss and/or Limit Profit Values Determined by Support/Resistance Levels: The central pivot point and its support and resistance levels may be potentially helpful in determining suitable stop loss and/or limit profit placements. For example, if trading a long breakout above the Resistance 1 level it may be reasonable to position a stop loss order just below the central pivot point and one or more limit profit(s) orders at the Resistance 2 and/or Resistance 3 levels.

Implementation

This Pivot Points indicator calculates the pivot points using a monthly cycle that resets at 12:00 AM on the first day of each month. 

If the Pivot Points indicator’s lines does not display on your chosen chart then you may need to increase the number of bars (candles) that the platform loads into its chart windows. 

The recommended # of bars for each chart interval is as follows:

Tick -> 15MIN = N/A (#exceeds maximum bars available)
30MIN = 2500+
1HR = 1200+
2HR -> Weekly = 500+
Monthly = N/A (not designed for use on this interval)
Yearly = N/A (not designed for use on this interval)
",
        Format = @"Pivot Points - Monthly Cycle - Fibonacci Ratios (Calculation Time: 12:00AM, 1st of month)
PP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%
S1 = %Support1%, S2 = %Support2%, S3 = %Support3%",
        IsOverlay = true)]
    public class PivotPointsMonthlyCycleFibonacciRatiosIndicator : PivotPointsFibonacciRatioBaseIndicator
    {
        // Uses the same monthly calculator as PivotPointsMonthlyCycleIndicator; the two differ
        // only in their base class, so the Fibonacci levels come from
        // PivotPointsFibonacciRatioBaseIndicator. No parameters are passed because the monthly
        // start is fixed by the calendar month change.
        protected override void OnInitialize()
        {
            Calculator = CreateIndicator<PivotPointsMonthlyCycleCalculator>();
        }
    }

    // Pivot Points - Monthly Cycle
    [Indicator(
        "Pivot Points - Monthly Cycle",
        "{AAFBEAFE-0545-4CEF-8459-B19D4063BA77}",
        Description = @"
Pivot Points - Monthly Cycle

Overview

Pivot points consist of a central pivot level surrounded by three support levels below it and three resistance levels above it. Pivot points were originally used by floor traders on equity and futures exchanges because they provided a quick way for those traders to get a general idea of how the market was moving during the course of the day using only a few simple calculations. However, over time pivot points have also proved exceptionally useful in other markets as well. 

One of the reasons that pivot points are now so popular is because they are considered a ""leading"" (or predictive) indicator rather than a lagging indicator. All that is required to calculate the pivot points for the upcoming (current) trading  month is the previous month's high, low, and close prices.

The monthly cycle pivot points in this indicator are calculated according to the following formulas:

Pivot Point for Current Monthly Cycle = (High(Previous Monthly Cycle) + Low(Previous Monthly Cycle) + Close(Previous Monthly Cycle)) / 3

The central pivot point can then be used to calculate the support and resistance levels as follows:

Resistance 1 = (2 * Pivot Point) - Low(Previous Monthly Cycle)
Support 1 = (2 * Pivot Point) - High(Previous Monthly Cycle)

Resistance 2 = (Pivot Point - Support 1) + Resistance 1
Support 2 = Pivot Point - (Resistance 1 - Support 1)

Resistance 3 = (Pivot Point - Support 2) + Resistance 2
Support 3 = Pivot Point - (Resistance 2 - Support 2)

Support and resistance mid-levels that are calculated as follows:

Resistance Mid-Level 1 = (Pivot Point + Resistance 1) / 2
Support Mid-Level 1 = (Pivot Point + Support 1) / 2

Resistance Mid-Level 2 = (Resistance 1 + Resistance 2) / 2
Support Mid-Level 2 = (Support 1 + Support 2) / 2

Resistance Mid-Level 3 = (Resistance 2 + Resistance 3) / 2
Support Mid-Level 3 = (Support 2 + Support 3) / 2

Interpretation

Pivot point levels can be used in many different ways. Here are a few of the most common methods for utilizing them.

Trend Direction Determined by Pivot Point: Combined with other technical analysis techniques such as overbought/oversold oscillators, volatility measurements, etc., the central pivot point may be useful in determining the general trending direction of the market. Trades are only taken in the direction of the trend. Buy trades occur only when the price is above the central pivot point and sell trades occur only when the price is below the central pivot point.

Price Breakouts: When trading price breakouts, a buy signal occurs when the price breaks up through the central pivot point or one of the resistance levels (typically Resistance 1). A sell signal occurs when price breaks down through the central pivot point or one of the support levels (typically Support 1).

Price Reversals: When trading price reversals, a buy signal occurs when the price moves towards a support level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction. A sell signal occurs when the price moves towards a resistance level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction.

Stop loss and/or Limit Profit Values Determined by Support/Resistance Levels: The central pivot point and its support and resistance levels may be potentially helpful in determining suitable stop loss and/or limit profit placements. For example, if trading a long breakout above the Resistance 1 level it may be reasonable to position a stop loss order just below the central pivot point and one or more limit profit(s) orders at the Resistance 2 and/or Resistance 3 levels.

Implementation

This Pivot Points indicator calculates the pivot points using a monthly cycle that resets at 12:00 AM on the first day of each month. 

If the Pivot Points indicator’s lines does not display on your chosen chart then you may need to increase the number of bars (candles) that the platform loads into its chart windows. 

The recommended # of bars for each chart interval is as follows:

Tick -> 15MIN = N/A (#exceeds maximum bars available)
30MIN = 2500+
1HR = 1200+
2HR -> Weekly = 500+
Monthly = N/A (not designed for use on this interval)
Yearly = N/A (not designed for use on this interval)
",
        Format = @"Pivot Points - Monthly Cycle (Calculation Time: 12:00AM, 1st of month)
PP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%
S1 = %Support1%, S2 = %Support2%, S3 = %Support3%",
        IsOverlay = true)]
    public class PivotPointsMonthlyCycleIndicator : PivotPointsBaseIndicator
    {
        // No parameters are passed: the start bar is the calendar month change that the calculator
        // finds on its own.
        protected override void OnInitialize()
        {
            Calculator = CreateIndicator<PivotPointsMonthlyCycleCalculator>();
        }
    }

    /// <summary>
    /// Weekly counterpart of the monthly calculator. After the start signal its steps are the same,
    /// but a cycle begins on the first bar of CalculationDay whose time of day reaches
    /// CalculationHour:CalculationMinute.
    /// </summary>
    internal class PivotPointsWeeklyCycleCalculator : PivotPointsCalculatorBase
    {
        /// <summary>
        /// Hour and minute default to 00:00. They are not range-checked here; a target at or beyond
        /// 24:00, i.e. 1440 minutes or more, exceeds every bar's time of day, so no weekly cycle
        /// ever starts.
        /// </summary>
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationHour { get; set; }

        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        /// <summary>
        /// Compared with the DayOfWeek of each bar's own date from All.GetDate; the default Sunday
        /// with 00:00 starts the week on the first Sunday bar.
        /// </summary>
        [Parameter("Calculation Day", ParameterType.Enumeration, DefaultValue = DayOfWeek.Sunday)]
        public DayOfWeek CalculationDay { get; set; }

        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            // Date of the bar being computed; only its day of week, hour and minute are used
            // below.
            var current = All.GetDate(index);

            // Hour and minute are compared together as one time-of-day value in minutes. With
            // 17:30, bars at 18:00 and 18:45 both pass. Only the crossing below turns this into
            // a single start bar.
            CalculationTimeSource[index] = LogicalExtension.AND(CalculationDay == current.DayOfWeek,
                LogicalExtension.GreaterOrEqual(current.Hour * 60 + current.Minute, CalculationHour * 60 + CalculationMinute));

            // Cross marks only the bar where the day-and-time flag switches on, so the later bars
            // of that day, which also pass the test, do not restart the cycle. If no bar falls on
            // CalculationDay at or after the set time, e.g. a Sunday target on a chart with no
            // Sunday bars, no new cycle begins that week.
            CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);

            CalculateLookBackPeriods[index] = All.BarsSince(CalculationTime, index);

            // Same cycle-length capture as in the monthly calculator; with one bar every hour for
            // a full week, the count on the last bar before the start is 167 and Tmp2 on the start
            // bar is 168.
            Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
            LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));

            // NaN until a first full week has closed, and the window period is 0 until then.
            var period = double.IsNaN(LookBackPeriods[index])
                ? 0
                : (int)LookBackPeriods[index];

            // Window high ending at index; the copy read at index + 1 leaves the start bar itself
            // out, as in the monthly calculator.
            Tmp3[index] = All.HHV(_h, index, period);
            HSource[index] = Tmp3[index + 1];
            H[index] = All.ValueWhen(HSource, index, 1, i => CalculationTime[i]);

            // Window low over the same period, shifted by one bar into Tmp41 before L picks it up
            // at the start bar.
            Tmp4[index] = All.LLV(_l, index, period);
            Tmp41[index] = Tmp4[index + 1];
            L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);

            // Last close before the start bar, held by C through the week.
            Tmp5[index] = _c[index + 1];
            C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);

            // Pivot from the previous week's held values, e.g. H 1.2050, L 1.1950 and C 1.2020 sum
            // to 3.6020 and give 1.2006667.
            PivotPoint[index] = (H[index] + L[index] + C[index]) / 3;
        }

        // Variables
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp2 { get; set; }
        /// <summary>
        /// As in the monthly calculator, Tmp3 and Tmp4 are read only at index + 1, and Tmp41 and
        /// Tmp5 only through ValueWhen.
        /// </summary>
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp3 { get; set; }
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp4 { get; set; }
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp41 { get; set; }
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Tmp5 { get; set; }
    }

    // Pivot Points - Weekly Cycle - Fibonacci Ratios
    [Indicator(
        "Pivot Points - Weekly Cycle - Fibonacci Ratios",
        "{A8C87178-A0E2-427E-AECC-CEBA3406A55E}",
        Description = @"
Pivot Points - Weekly Cycle - Fibonacci Ratios

Overview

Pivot points consist of a central pivot level surrounded by three support levels below it and three resistance levels above it. Pivot points were originally used by floor traders on equity and futures exchanges because they provided a quick way for those traders to get a general idea of how the market was moving during the course of the day using only a few simple calculations. However, over time pivot points have also proved exceptionally useful in other markets as well. 

One of the reasons that pivot points are now so popular is because they are considered a ""leading"" (or predictive) indicator rather than a lagging indicator. All that is required to calculate the pivot points for the upcoming (current) trading week is the previous week's high, low, and close prices. 

The weekly cycle pivot points in this indicator are calculated according to the following formulas:

Pivot Point for Current Weekly Cycle = (High(Previous Weekly Cycle) + Low(Previous Weekly Cycle) + Close(Previous Weekly Cycle)) / 3

With the central pivot point level already calculated, the support and resistance levels are determined by calculating the previous cycle's high/low price range along with several Fibonacci-based percentages of that price range and then adding those % values to (for resistance levels) or subtracting those % values from (for support levels) the central pivot point. The support levels' and resistance levels' formulas are as follows:

Resistance 1 = Pivot Point + ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 0.382)
Support 1 = Pivot Point - ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 0.382)

Resistance 2 = Pivot Point + ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 0.618)
Support 2 = Pivot Point - ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 0.618)

Resistance 3 = Pivot Point + ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 1.000)
Support 3 = Pivot Point - ((High(Previous Weekly Cycle) - Low(Previous Weekly Cycle)) * 1.000)

Interpretation

Pivot point levels can be used in many different ways. Here are a few of the most common methods for utilizing them.

Trend Direction Determined by Pivot Point: Combined with other technical analysis techniques such as overbought/oversold oscillators, volatility measurements, etc., the central pivot point may be useful in determining the general trending direction of the market. Trades are only taken in the direction of the trend. Buy trades occur only when the price is above the central pivot point and sell trades occur only when the price is below the central pivot point.

Price Breakouts: When trading price breakouts, a buy signal occurs when the price breaks up through the central pivot point or one of the resistance levels (typically Resistance 1). A sell signal occurs when price breaks down through the central pivot point or one of the support levels (typically Support 1).

Price Reversals: When trading price reversals, a buy signal occurs when the price moves towards a support level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction. A sell signal occurs when the price moves towards a resistance level, gets very close to it, touches it, or moves only slightly through it, and then reverses and moves back in the opposite direction.

Stop loss and/or Limit Profit Values Determined by Support/Resistance Levels: The central pivot point and its support and resistance levels may be potentially helpful in determining suitable stop loss and/or limit profit placements. For example, if trading a long breakout above the Resistance 1 level it may be reasonable to position a stop loss order just below the central pivot point and one or more limit profit(s) orders at the Resistance 2 and/or Resistance 3 levels.

Implementation

This Pivot Points indicator calculates the pivot points using a weekly cycle that resets at the specified predetermined day of the week and time of that day. 

The Calculation Time (Hour/Minute) is defined using a 24-hour clock (AM/PM is not used). For example, setting the Calculation Hour equal to 9 and the Calculation Minute to 00 recalculates the pivot points each day at 9:00 AM while setting the Calculation Hour equal to 17 and the Calculation Minute to 30 recalculates the pivot points each day at 5:30PM.

The Pivot Point indicator uses the date/time stamp values of the bars (candles) in the chart interval it is attached it. Therefore, it is important that the Calculation Time (Hour/Minute) properties chosen correlate to the chart interval’s available bar (candle) date/time values. 

For example, setting the Calculation Hour equal to an odd hour value (i.e. 1, 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, and 23) is not acceptable on a 2-Hour chart interval because the bar (candle) date/time stamps in that interval are only even hour values (i.e. 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, and 22). 

The same principle applies to the Calculation Minute property. For example, setting this property to any value other than 0 while the indicator is attached to a 1-Hour, 2-Hour, or 4-Hour chart interval is not acceptable because all bars (candles) in those chart intervals have date/time stamps minute values of :00.

If the Pivot Points indicator’s lines does not display on your chosen chart and you are certain that your chosen Calculation Time (Hour/Minute) values are appropriate then you may need to increase the number of bars (candles) that the platform loads into its chart windows.

The recommended # of bars for each chart interval is as follows:

Tick -> 5MIN = N/A (#exceeds maximum bars available)
10MIN = 1500+
15MIN -> 30MIN = 1000+
1HR -> 4HR = 350+
Daily = 100+
Weekly = N/A (not designed for use on this interval)
Monthly = N/A (not designed for use on this interval)
Yearly = N/A (not designed for use on this interval)
",
        Format = @"Pivot Points - Weekly Cycle - Fibonacci Ratios (Calculation Time: %CalculationDay%, %CalculationHour%:%CalculationMinute%)
PP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%
S1 = %Support1%, S2 = %Support2%, S3 = %Support3%",
        IsOverlay = true)]
    public class PivotPointsWeeklyCycleFibonacciRatiosIndicator : PivotPointsFibonacciRatioBaseIndicator
    {
        // Weekly timing for the Fibonacci indicator; this class keeps the values only to copy them
        // into the calculator in OnInitialize.
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationHour { get; set; }

        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        // Defaults to Sunday, which with the default 00:00 starts each week on the first Sunday
        // bar.
        [Parameter("Calculation Day", ParameterType.Enumeration, DefaultValue = DayOfWeek.Sunday)]
        public DayOfWeek CalculationDay { get; set; }

        // Builds the weekly calculator and copies day, hour and minute into it through the
        // initializer. All three must be set there, because the calculator compares every bar with
        // them in OnCalculate; an unset field keeps its default value.
        protected override void OnInitialize()
        {
            Calculator = CreateIndicator<PivotPointsWeeklyCycleCalculator>(i =>
            {
                i.CalculationDay = CalculationDay;
                i.CalculationHour = CalculationHour;
                i.CalculationMinute = CalculationMinute;
            });
        }
    }
}
