/*
 * Computes the Ultimate Oscillator from high, low and close. Each bar stores a buying-pressure
 * value Bp and a true-range value Tr. It then sums both over three windows of StPeriods, twice
 * that, and four times that (7, 14 and 28 bars by default). The three pressure-to-range ratios are
 * combined with weights 4, 2 and 1 and scaled by 100. Only the shortest window is a parameter; the
 * other two are derived from it.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Ultimate Oscillator",
        "{2f6dd71a-e87f-4240-93d2-f2cfe8879c30}",
        Format = "Ultimate Oscillator (%STPeriods%) = %UltimateOscillator%",
        IsOverlay = false,
        Description = @"
Ultimate Oscillator

Overview

In the April, 1985 issue of Technical Analysis of Stocks and Commodities magazine Larry Williams stated,

The trouble for most oscillator workers was, and has continued to be, that while frequently oscillators lead sometimes they lead far too early and, instead of buying a bottom, you are buying falling daggers and getting sliced up. Even the best oscillators consistently give premature buy and sell signals.

The Ultimate Oscillator combines the weighted sums of price action from three different n-periods of time to create an oscillator that ranges from 0 to 100. Values of 70 and above are considered to be overbought while values of 30 and below are considered to be oversold. The time frames typically used for the Ultimate Oscillator are 7 periods (short-term), 14 periods (intermediate-term), and 28 periods (long-term). It’s important to note that these time periods overlap each other. In other words, the 28-period time frame encompasses both the 14-period time frame and the 7-period time frame.

Interpretation

Larry Williams defined very specific criteria for generating buy and sell signals using the Ultimate Oscillator.

According to Williams, a buy signal occurs when…

1. There is Bullish divergence between the price and Ultimate Oscillator (price makes lower lows while oscillator makes higher lows)

2. During the divergence the oscillator has fallen below 30

3. The Ultimate Oscillator has risen above its high created during the divergence (i.e. the high between the two lows)

The buy position is closed when the Ultimate Oscillator rises above 70, or rises above 50 and then falls back below 45.

Conversely, a sell signal occurs when…

1. There is Bearish divergence between price and the Ultimate Oscillator (price makes higher highs while oscillator makes lower highs)

2. During the divergence the oscillator has risen above 70

3. The Ultimate Oscillator has fallen below its low created during the divergence (i.e. the low between the two highs)

The sell position is closed when the Ultimate Oscillator falls below 30 or rises back above 65.
")]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Gray)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class UltimateOscillatorIndicator : Indicator
    {
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _c;

        [Parameter("Short-Term Periods", ParameterType.Integer, DefaultValue = 7)]
        public int StPeriods { get; set; }

        [Output("(UO) ", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UltimateOscillator{ get; set; }

        // Bp and Tr are kept per bar so All.Sum can total them over earlier bars; both must be
        // written at this index before the sums are taken.
        public IIndicatorDataSeries Bp{ get; set; }

        public IIndicatorDataSeries Tr{ get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            /* Calculate Buying Pressure (Bp) = Close - Low
             * If previous day's close price < this day's low price
             * then Low = previous day's close price */
            double refc = All.Ref(_c, index, -1);
            // Taking the lower of this low and the previous close makes a gap from the prior bar
            // count as pressure. Example: low 8, previous close 7 and close 9 give Bp = 9 - 7 = 2.
            double minv = Math.Min(_l[index], refc);
            Bp[index] = _c[index] - minv;

            /* Calculate True Range (TR) = High – Low
             * If previous close price > this high price 
             * then High = previous day's close price
             * OR
             * If previous close price < this day's low price 
             * then Low = previous day's close price */
            Tr[index] = Math.Max(
                            _h[index] - _l[index], 
                            Math.Max(_h[index] - refc, refc - _l[index]));

            // Tr above is the larger of high and previous close minus the smaller of low and
            // previous close. Example: high 10, low 8, previous close 7 give max(2, 3, -1) = 3.
            // The four-times window reaches furthest back.
            double bp1 = All.Sum(Bp, index, StPeriods);
            double bp2 = All.Sum(Bp, index, (StPeriods*2));
            double bp3 = All.Sum(Bp, index, (StPeriods*4));

            double tr1 = All.Sum(Tr, index, StPeriods);
            double tr2 = All.Sum(Tr, index, (StPeriods*2));
            double tr3 = All.Sum(Tr, index, (StPeriods*4));

            // When each close lies between its low and high, each Bp is at most its Tr, so each
            // ratio falls between 0 and 1. Example: ratios 0.5, 0.6 and 0.7 give 2 + 1.2 + 0.7 =
            // 3.9.
            double avg = ((4 * MathUtility.Div(bp1, tr1)) + (2 * MathUtility.Div(bp2, tr2)) + (MathUtility.Div(bp3, tr3)));
            // Dividing by the weight total of 7 and multiplying by 100 turns 3.9 into about 55.7,
            // which lies between the 30 and 70 level lines.
            UltimateOscillator[index] = 100 * (avg/(4 + 2 + 1));
        }
    }
}
