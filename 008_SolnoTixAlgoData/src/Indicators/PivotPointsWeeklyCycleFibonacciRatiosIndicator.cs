/*
 * Holds three user parameters (a day of the week, an hour and a minute) and passes them into a
 * child PivotPointsWeeklyCycleCalculator during initialization. The indicator draws on the price
 * chart. The calculator is stored in the Calculator property inherited from
 * PivotPointsFibonacciRatioBaseIndicator. From then on, the base class and that calculator produce
 * the levels named in the Format text. The three properties are read only in OnInitialize, so
 * values set after it has run do not reach the calculator through this class.
 * PivotPointsWeeklyCycleIndicator builds the same calculator type with the same three assignments;
 * the two classes differ only in base class and Description text.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;
using System.Linq;

namespace SolnoTix.Algo.Data.Indicators
{
    // The %CalculationDay%, %CalculationHour% and %CalculationMinute% placeholders use the same
    // names as the parameter properties below, while %PivotPoint%, %Resistance1% and the other
    // level tokens name members this class does not declare. Worked through the Description's
    // formulas: a previous-cycle high of 110, low of 100 and close of 105 give a pivot of 105 and
    // a range of 10. That puts R1, R2 and R3 at 108.82, 111.18 and 115, and S1, S2 and S3 at
    // 101.18, 98.82 and 95.
    [Indicator("Pivot Points - Weekly Cycle - Fibonacci Ratios", "{A8C87178-A0E2-427E-AECC-CEBA3406A55E}"
    , Format = "Pivot Points - Weekly Cycle - Fibonacci Ratios (Calculation Time: %CalculationDay%, %CalculationHour%:%CalculationMinute%)\nPP = %PivotPoint%, R1 = %Resistance1%, R2 = %Resistance2%, R3 = %Resistance3%\nS1 = %Support1%, S2 = %Support2%, S3 = %Support3%"
    , IsOverlay = true
    , Description = @"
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
")]
    public class PivotPointsWeeklyCycleFibonacciRatiosIndicator : PivotPointsFibonacciRatioBaseIndicator
    {
        // The hour of the cycle boundary, on a 24-hour clock according to the Description. The
        // attribute sets no MinValue or MaxValue, so any int is handed to the calculator
        // unchanged. The Description notes that the hour has to coincide with real bar timestamps,
        // so an odd hour cannot match on a 2-hour chart whose bars open only on even hours.
        [Parameter("Calculation Hour", ParameterType.Integer, DefaultValue=0)]
        public int CalculationHour { get; set; }

        // The minute of the boundary, also not bounded by the attribute. According to the
        // Description, only 0 lines up with bar timestamps on 1-hour to 4-hour charts.
        [Parameter("Calculation Minute", ParameterType.Integer, DefaultValue = 0)]
        public int CalculationMinute { get; set; }

        // The day of the week on which the weekly cycle rolls over. With the defaults of all three
        // parameters, the boundary is Sunday at 0:00.
        [Parameter("Calculation Day", ParameterType.Enumeration, DefaultValue = DayOfWeek.Sunday)]
        public DayOfWeek CalculationDay { get; set; }

        // This override makes no base.OnInitialize call; assigning Calculator is its entire
        // effect.
        protected override void OnInitialize()
        {
            // CreateIndicator receives a configuration delegate whose argument i is the new
            // calculator. The parameter values are copied onto i there, and because int and
            // DayOfWeek are value types, the calculator keeps its own copies rather than links to
            // these properties.
            Calculator = this.CreateIndicator<PivotPointsWeeklyCycleCalculator>(i =>
            {
                // Leaving out any one of these three assignments leaves that calculator property
                // at the calculator's own default rather than at this indicator's parameter value.
                i.CalculationDay = CalculationDay;
                i.CalculationHour = CalculationHour;
                i.CalculationMinute = CalculationMinute;
            });
        }
    }
}
