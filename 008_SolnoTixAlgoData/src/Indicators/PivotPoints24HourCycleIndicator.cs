/*
 * Exposes standard pivot point levels over a daily cycle that restarts at a configurable clock
 * time, using the same 24-hour calculator as the Fibonacci-ratio variant. The class holds only the
 * two time parameters and builds the calculator in OnInitialize, copying those parameters into it.
 * The pivot, level and mid-level formulas named in its description are left to the
 * PivotPointsBaseIndicator base class.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    // Differs from the Fibonacci-ratio indicator only in its base class, identifier, description
    // and display format; the calculator and its parameter wiring are the same.
    [Indicator("Pivot Points - 24-Hour Cycle", "{D0E83D38-2E33-4721-9062-CCC4138F2B35}", Description = @"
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
", IsOverlay = true, Format = "Pivot Points - 24-Hour Cycle (Calculation Time: %CalculationHour%:%CalculationMinute%)\nPP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%\nS1 = %Support1%, S2 = %Support2%, S3 = %Support3%")]
    public class PivotPoints24HourCycleIndicator : PivotPointsBaseIndicator
    {
        // Hour on a 24-hour clock that the calculator compares for exact equality with each bar's
        // hour, so on a 2-hour chart an odd value such as 17 marks no bar; no MinValue or MaxValue
        // bounds it.
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationHour { get; set; }

        // Compared with >=, so with hour 9 and minute 0 every bar in the 9 o'clock hour passes the
        // time test, while minute 45 on a 1-hour chart fails because the 9:00 bar has minute 0,
        // and no bar is marked.
        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        // Parameters are read only here, so later edits do not reach the calculator unless
        // OnInitialize runs again; because both values are overwritten, the calculator's own
        // default hour of 17 never takes effect through this path.
        protected override void OnInitialize()
        {
            // Assigns the inherited Calculator; the lambda receives the new
            // PivotPoints24HourCycleCalculator instance to fill in.
            Calculator = this.CreateIndicator<PivotPoints24HourCycleCalculator>(i =>
            {
                // With the defaults, both copied values are 0, so bars in hour 0 at minute 0 or
                // later pass the calculator's time test.
                i.CalculationHour = CalculationHour;
                i.CalculationMinute = CalculationMinute;
            });
        }
    }
}
