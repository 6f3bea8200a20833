/*
 * Computes a central pivot from values sampled at a daily clock time and feeds it to an indicator
 * whose support and resistance levels come from its Fibonacci-ratio base class. The internal
 * calculator marks bars whose time matches CalculationHour and CalculationMinute and counts bars
 * since the last mark to get a look-back length. Over that length it takes the highest _h and the
 * lowest _l, and it also takes _c, each read at index + 1. ValueWhen then holds those values from
 * one marked bar to the next, so the pivot stays flat through a cycle. The public indicator only
 * builds that calculator in OnInitialize and copies its hour and minute into it.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Calculator shared by both 24-hour pivot indicators; its own hour default of 17 is replaced
    /// by the values each indicator copies in.
    /// </summary>
    internal class PivotPoints24HourCycleCalculator : PivotPointsCalculatorBase
    {
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 17)]
        public int CalculationHour { get; set; }

        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        /// <summary>
        /// Each step writes a series at index, and later steps read those series, several of them
        /// at index + 1, so the statement order matters.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            var date = All.GetDate(index);
            // Time test example: with hour 17 and minute 30, bars stamped 17:30 through 17:59
            // pass, while 17:15 and 18:00 fail; an hour outside 0 to 23 or a minute above 59 never
            // passes, so no bar is ever marked.
            CalculationTimeSource[index] = LogicalExtension.AND(LogicalExtension.Equal(CalculationHour, date.Hour),
                                                                LogicalExtension.GreaterOrEqual(date.Minute, CalculationMinute));
            // CalculationTime holds what All.Cross reports for CalculationTimeSource against
            // Series05; the ValueWhen calls below sample only at bars where it is set.
            CalculationTime[index] = All.Cross(CalculationTimeSource, Series05, index);
            // Number of bars since the latest marked bar, as reported by BarsSince.
            CalculateLookBackPeriods[index] = All.BarsSince(CalculationTime, index);
            // The count at index + 1 plus one; for example, a count of 95 there gives 96 here.
            Tmp2[index] = CalculateLookBackPeriods[index + 1] + 1;
            // ValueWhen with occurrence 1 picks Tmp2 at a bar where CalculateLookBackPeriods
            // crosses Series05, and that value becomes the look-back length.
            LookBackPeriods[index] = All.ValueWhen(Tmp2, index, 1, i => All.Cross(Series05, CalculateLookBackPeriods, i));
            // Before any such bar exists the value is NaN, and casting NaN to int gives no
            // meaningful count, so 0 is used for the HHV and LLV calls instead.
            var lookBackPeriods = Double.IsNaN(LookBackPeriods[index]) ? 0 : (int)LookBackPeriods[index];
            // Highest _h over the look-back length ending at index; Tmp4 below is the matching
            // lowest _l.
            HSource[index] = All.HHV(_h, index, lookBackPeriods);
            Tmp3[index] = HSource[index + 1];
            // Reads the highest value at index + 1 through Tmp3 and holds it, via ValueWhen, from
            // the latest marked bar; L and C below follow the same pattern.
            H[index] = All.ValueWhen(Tmp3, index, 1, i => CalculationTime[i]);
            Tmp4[index] = All.LLV(_l, index, lookBackPeriods);
            Tmp41[index] = Tmp4[index + 1];
            L[index] = All.ValueWhen(Tmp41, index, 1, i => CalculationTime[i]);
            Tmp5[index] = _c[index + 1];
            C[index] = All.ValueWhen(Tmp5, index, 1, i => CalculationTime[i]);
            // Example: H 1.1050, L 1.0950 and C 1.1000 give (1.1050 + 1.0950 + 1.1000) / 3 =
            // 1.1000.
            PivotPoint[index] = (H[index] + L[index] + C[index]) / 3;
        }

        /// <summary>
        /// The Tmp series exist because ValueWhen takes a whole series and reads it at the bars its
        /// predicate picks, so each shifted value has to be stored per index first.
        /// </summary>
        public IIndicatorDataSeries Tmp2 { get; set; }

        public IIndicatorDataSeries Tmp4 { get; set; }

        public IIndicatorDataSeries Tmp3 { get; set; }

        public IIndicatorDataSeries Tmp41 { get; set; }

        public IIndicatorDataSeries Tmp5 { get; set; }
    }

    // Fibonacci-ratio pivot indicator whose own code only wires the shared 24-hour calculator to
    // its hour and minute, leaving the level formulas to its base class.
    [Indicator("Pivot Points - 24-Hour Cycle - Fibonacci Ratios", "{8F7A25F9-5EA0-4BAD-880D-0C87F74FE204}", Description = @"
Pivot Points - 24-Hour Cycle - Fibonacci Ratios

Overview

Pivot points consist of a central pivot level surrounded by three support levels below it and three resistance levels above it. This pivot points indicator replaces the traditional formulas used to calculate the support and resistance levels with Fibonacci-based formulas. Pivot points (calculated using the traditional formulas) were originally used by floor traders on equity and futures exchanges because they provided a quick way for those traders to get a general idea of how the market was moving during the course of the day using only a few simple calculations. However, over time pivot points have also proved exceptionally useful in other markets as well. 

One of the reasons that pivot points are now so popular is because they are considered a ""leading"" (or predictive) indicator rather than a lagging indicator. All that is required to calculate the pivot points for the upcoming (current) trading day is the previous day's high, low, and close prices. 

The 24-hour cycle pivot points in this indicator are calculated according to the following formulas:

Pivot Point for Current 24-Hour Cycle = (High(Previous 24-Hour Cycle) + Low(Previous 24-Hour Cycle) + Close(Previous 24-Hour Cycle)) / 3

With the central pivot point level already calculated, the support and resistance levels are determined by calculating the previous cycle's high/low price range along with several Fibonacci-based percentages of that price range and then adding those % values to (for resistance levels) or subtracting those % values from (for support levels) the central pivot point. The support levels' and resistance levels' formulas are as follows:

Resistance 1 = Pivot Point + ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 0.382)
Support 1 = Pivot Point - ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 0.382)

Resistance 2 = Pivot Point + ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 0.618)
Support 2 = Pivot Point - ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 0.618)

Resistance 3 = Pivot Point + ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 1.000)
Support 3 = Pivot Point - ((High(Previous 24-Hour Cycle) - Low(Previous 24-Hour Cycle)) * 1.000)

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
", IsOverlay = true, Format = "Pivot Points - 24-Hour Cycle - Fibonacci Ratios (Calculation Time: %CalculationHour%:%CalculationMinute%)\nPP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%\nS1 = %Support1%, S2 = %Support2%, S3 = %Support3%")]
    public class PivotPoints24HourCycleFibonacciRatioIndicator : PivotPointsFibonacciRatioBaseIndicator
    {
        // Default 0, so bars stamped 00:00 onward within hour 0 pass the time test; this value,
        // not the calculator's own default of 17, is what the calculator receives.
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationHour { get; set; }

        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        // Values are copied only here, so changing CalculationHour or CalculationMinute later
        // reaches the calculator only if OnInitialize runs again.
        protected override void OnInitialize()
        {
            // The lambda receives the newly created calculator and copies both time parameters
            // into it.
            Calculator = this.CreateIndicator<PivotPoints24HourCycleCalculator>(i =>
            {
                i.CalculationHour = CalculationHour;
                i.CalculationMinute = CalculationMinute;
            });
        }
    }
}
