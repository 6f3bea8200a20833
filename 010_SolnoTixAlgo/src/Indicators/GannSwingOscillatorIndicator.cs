/*
 * Turns bar highs and lows into a swing state that stays at +1 or -1 until the opposite swing is
 * confirmed. OnCalculate runs once per bar and fills a chain of helper series in a fixed order.
 * Each series is read at the same index right after it is written, so moving a line above the one
 * that feeds it would read a slot not yet written for this bar. Higher indexes are older bars, so
 * index + 1 is the previous bar.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{

    [Indicator("Gann Swing Oscillator", "{435766C7-24AD-4C92-AA45-D44544D5095E}", Format = "Gann Swing Osc. = %Osc%", IsOverlay = false,
    Description = @"
Gann Swing Oscillator

Overview

The Gann Swing Oscillator has been adapted from Robert Krausz's book, ""A W.D. Gann Treasure Discovered"".

The Gann Swing Oscillator helps define market swings. A market swing up is defined by 2 higher highs while a market swing low is defined by 2 lower lows. An up-swing is indicated by a +1 value of the oscillator while a down-swing is indicated by a -1 value.

Interpretation

The Gann Swing Oscillator is meant to be used in conjunction with the Gann HiLo Activator and Gann Trend indicators to form a trading system methodology commonly referred to as the ""New Gann Swing Chartist Plan"". Within this methodology the Gann Swing Oscillator is used to help determine market direction for trading only with the current market trend.
")]
    public class GannSwingOscillatorIndicator : Indicator
    {
        // ReSharper disable UnusedAutoPropertyAccessor.Global
        [Output("(Osc)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Violet)]
        public IIndicatorDataSeries Osc { get; set; }
        public IIndicatorDataSeries hIncr { get; set; }
        public IIndicatorDataSeries SumIncr { get; set; }
        public IIndicatorDataSeries lDecr { get; set; }
        public IIndicatorDataSeries SumDecr { get; set; }
        public IIndicatorDataSeries Us { get; set; }
        public IIndicatorDataSeries Ds { get; set; }
        public IIndicatorDataSeries Sd1 { get; set; }
        public IIndicatorDataSeries BarsSinceSd1 { get; set; }
        public IIndicatorDataSeries BarsSinceSd1Minus { get; set; }
        public IIndicatorDataSeries Sd2 { get; set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Global

        public IDataSeries H;
        /// <summary>
        /// GannTrendOscillatorIndicator reads H and L through its embedded instance, so both must
        /// stay public and be created in OnInitialize.
        /// </summary>
        public IDataSeries L;
        protected override void OnInitialize()
        {
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            hIncr[index] = If(H[index] > H[index + 1], 1, 0);
            SumIncr[index] = All.Sum(hIncr, index, 2, true);
            // SumIncr reaches 2 only after two higher highs in a row, so Us is 0 on the bar that
            // completes an up-swing; Ds does the same with lower lows.
            Us[index] = All.BarsSince(SumIncr, index, value => value == 2);
            lDecr[index] = If(L[index] < L[index + 1], 1, 0);
            SumDecr[index] = All.Sum(lDecr, index, 2, true);
            Ds[index] = All.BarsSince(SumDecr, index, value => value == 2);
            var highestSince = All.HighestSince(H, index, 1, i => Us[i] == 0);
            var lowestSince = All.LowestSince(L, index, 1, i => Ds[i] == 0);

            // Up-swing bars are tested first, so a bar that completes both kinds of swing gives 1
            // or 0 and never -1. A 1 needs both the current and the previous low to differ from
            // the lowest low since the last down-swing bar.
            Sd1[index] = If(Us[index] == 0, If((L[index] != lowestSince && !(L[index + 1] == lowestSince)), 1, 0), If(Ds[index] == 0, If((H[index] != highestSince && !(H[index + 1] == highestSince)), -1, 0), 0));
            BarsSinceSd1[index] = All.BarsSince(Sd1, index, v => v == 1);
            BarsSinceSd1Minus[index] = All.BarsSince(Sd1, index, v => v == -1);
            // A signal is kept only if the opposite signal was seen more recently as of the
            // previous bar. For example, a 1 passes when the last 1 was 8 bars back and the last
            // -1 was 3 bars back, so repeats in one direction are dropped.
            Sd2[index] = If(Sd1[index] == 1, If(BarsSinceSd1[index + 1] > BarsSinceSd1Minus[index + 1], 1, 0), If(Sd1[index] == -1, If(BarsSinceSd1[index + 1] < BarsSinceSd1Minus[index + 1], -1, 0), 0));
            // Carries the latest non-zero Sd2 forward, which gives a steady +1 or -1 between
            // alternating signals.
            Osc[index] = All.ValueWhen(Sd2, index, 1, i => Sd2[i] != 0);
        }
    }
}
