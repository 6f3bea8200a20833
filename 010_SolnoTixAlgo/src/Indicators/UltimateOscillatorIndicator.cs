/*
 * Computes a weighted oscillator from buying pressure relative to true range over three nested
 * windows: StPeriods, twice StPeriods and four times StPeriods. Each bar stores its buying
 * pressure and true range, both measured against the previous close. It then sums each series over
 * the three windows and combines the three ratios with weights 4, 2 and 1 before scaling to a
 * 0–100 reading. Only the short window is a parameter; the two longer windows are fixed multiples
 * of it.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using Math = System.Math;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Ultimate Oscillator (UO)
    /// </summary>
    [LevelLine(50.0, Style = LineStyle.Dot, Color = OutputColor.Grey)]
    [LevelLine(70.0, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(30.0, Style = LineStyle.Dot, Color = OutputColor.Red)]

    [Indicator("Ultimate Oscillator", "{2f6dd71a-e87f-4240-93d2-f2cfe8879c30}",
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
    public class UltimateOscillatorIndicator : Indicator
    {
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        // With the default of 7, the three windows are 7, 14 and 28 bars.
        [Parameter("Short-Term Periods", ParameterType.Integer, DefaultValue = 7)]
        public int StPeriods
        { get; set; }

        [Output("(UO) ", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UltimateOscillator
        { get; set; }

        public IIndicatorDataSeries Bp { get; set; }
        public IIndicatorDataSeries Tr { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }


        protected override void OnCalculate(int index)
        {
            // The previous close, read with a -1 offset, widens the bar's low or high when it lies
            // outside them.
            double refC1 = All.Ref(_c, index, -1);
            double r1 = Math.Min(_l[index], refC1);
            // Buying pressure is the close minus the lower of the low and the previous close, so
            // it is never negative as long as low ≤ close.
            Bp[index] = _c[index] - r1;
            // This equals the higher of the high and previous close minus the lower of the low and
            // previous close. Because close ≤ high, buying pressure never exceeds it, which keeps
            // each ratio between 0 and 1.
            Tr[index] = Math.Max(_h[index] - _l[index], Math.Max(_h[index] - refC1, refC1 - _l[index]
                                                                    ));
            double Bpa1 = All.Sum(Bp, index, StPeriods, true);
            double Bpa2 = All.Sum(Bp, index, StPeriods * 2, true);
            double Bpa3 = All.Sum(Bp, index, StPeriods * 4, true);
            double ATra1 = All.Sum(Tr, index, StPeriods, true);
            double ATra2 = All.Sum(Tr, index, StPeriods * 2, true);
            double ATra3 = All.Sum(Tr, index, StPeriods * 4, true);
            // The weights sum to 7, so dividing by 7 gives a weighted mean of the three ratios. If
            // every ratio is 0.5, DD = 2 + 1 + 0.5 = 3.5 and the output is 50.
            double DD = 4 * Bpa1.Div(ATra1) + 2 * Bpa2.Div(ATra2) + Bpa3.Div(ATra3);
            UltimateOscillator[index] = 100 * (DD / 7);
        }
    }
}
