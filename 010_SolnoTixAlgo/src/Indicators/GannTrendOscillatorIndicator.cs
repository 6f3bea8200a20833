/*
 * Derives a trend state from the swing oscillator. Each swing flip fixes the peak or trough of the
 * swing that just finished, and price breaking past the latest one sets the trend to +1 or -1,
 * which holds until the other side breaks. OnInitialize creates one embedded
 * GannSwingOscillatorIndicator. OnCalculate reads its Osc, H and L at the same index, so this
 * indicator depends on that instance's values for the current bar.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Gann Trend Oscillator", "{2baf6919-0165-4174-926e-a772572c2e53}", Format = "Gann Trend Osc. = %Tdv%", IsOverlay = false,
    Description = @"
Gann Trend Oscillator

Overview

The Gann Trend Oscillator has been adapted from Robert Krausz's book, A W.D. Gann Treasure Discovered.

The Gann Trend Oscillator helps define overall market trend direction. An up-trending market is defined by a +1 value of the oscillator while a down-trending market is indicated by a -1 value.

Interpretation

The Gann Trend Oscillator is meant to be used in conjunction with the Gann HiLo Activator and Gann Swing indicators to form a trading system methodology commonly referred to as the New Gann Swing Chartist Plan. Within this methodology the Gann Trend Oscillator is used to determine the overall trend direction of the market.
    ")]
    public class GannTrendOscillatorIndicator : Indicator
    {
        private GannSwingOscillatorIndicator _swingOscillatorIndicator;

        public IIndicatorDataSeries Sd { get; set; }
        public IIndicatorDataSeries Sch { get; set; }
        public IIndicatorDataSeries Scl { get; set; }
        public IIndicatorDataSeries Pv { get; set; }
        public IIndicatorDataSeries Tv { get; set; }
        public IIndicatorDataSeries Td { get; set; }

        [Output("(Osc)", Thickness = 2, Color = OutputColor.Aqua, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Tdv { get; set; }

        protected override void OnInitialize()
        {
            _swingOscillatorIndicator = CreateIndicator<GannSwingOscillatorIndicator>(indicator => { });
        }

        protected override void OnCalculate(int index)
        {
            Sd[index] = _swingOscillatorIndicator.Osc[index];
            // Sch is 1 only where Sd is 1 and the value All.Ref returns at offset -1 is -1; Scl is
            // the mirror case, from 1 to -1.
            Sch[index] = Convert.ToInt32(LogicalExtension.Equal(Sd[index], 1) == 1 &&
                                         LogicalExtension.Equal(All.Ref(Sd, index, -1), -1) == 1);
            Scl[index] = Convert.ToInt32(LogicalExtension.Equal(Sd[index], -1) == 1 &&
                                         LogicalExtension.Equal(All.Ref(Sd, index, -1), 1) == 1);
            // On a swing-down flip, Pv takes the highest high since the last swing-up flip, which
            // is the peak of the finished up-swing; Tv does the same for troughs. Every other bar
            // stores 0, and the later lookups treat 0 as no value, so only positive prices count
            // as levels.
            Pv[index] = If(LogicalExtension.Equal(Scl[index], 1) == 1,
                           All.HighestSince(_swingOscillatorIndicator.H, index, 1,
                                            i => LogicalExtension.Equal(Sch[i], 1) == 1), 0);
            Tv[index] = If(LogicalExtension.Equal(Sch[index], 1) == 1,
                           All.LowestSince(_swingOscillatorIndicator.L, index, 1,
                                           i => LogicalExtension.Equal(Scl[i], 1) == 1), 0);
            // A high above the latest peak gives 1, and this is checked before the low; a low
            // below the latest trough gives -1; otherwise the result is 0. For example, with peak
            // 105 and trough 98, a bar with high 106 and low 97 gives 1.
            Td[index] = If(LogicalExtension.Greater(_swingOscillatorIndicator.H[index], All.ValueWhen(Pv, index, 1,
                                                                                 i =>
                                                                                 LogicalExtension.Greater(Pv[i], 0) == 1)) == 1, 1,
                           If(LogicalExtension.Less(_swingOscillatorIndicator.L[index], All.ValueWhen(Tv, index, 1, i => LogicalExtension.Greater(Tv[i], 0) == 1)) == 1, -1, 0));
            // Tdv repeats the last non-zero Td, so a bar with Td 0 keeps the prior trend.
            Tdv[index] = All.ValueWhen(Td, index, 1, i => LogicalExtension.Equal(Td[i], 0) == 0);
        }
    }
}
