/*
 * Raises a long signal when the Chaos Fractals down-fractal series changes value and a short
 * signal when the up-fractal series changes, treating each change as a newly formed fractal.
 * OnInitialize only creates the indicator. OnCalculate compares each fractal series at index with
 * its value at index + 1 and stores the two setups as series. It then either passes the setups on
 * or filters each against the other through All.SignalRemove. Trade triggers are set last, from
 * the finished signals.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chaos Fractals Reversal System", "{0493C24C-1D04-4E50-92C2-4EAB75BC0050}",
         Format =
             @"Chaos Fractals Reversal System
Most Recent Up-Fractal = %UpFractal%
Most Recent Down-Fractal = %DownFractal%",
         IsOverlay = true,
         Description = @"
Overview

This trading system uses the Chaos Fractals indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price forms a new Down Fractal

Short Signal = Price forms a new Up Fractal

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class ChaosFractalsReversalSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Source of the fractal series that both the setups and the chart outputs read.
        /// </summary>
        private ChaosFractalsIndicator _indicator;
        
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }


        [Output("Up Fractal", Color = OutputColor.Blue, Style = LineStyle.Points, Thickness = 1)]
        public IIndicatorDataSeries UpFractal { get { return _indicator.UpFractal; } }

        [Output("Down Fractal", Color = OutputColor.Red, Style = LineStyle.Points, Thickness = 1)]
        public IIndicatorDataSeries DownFractal { get { return _indicator.DownFractal; } }

        [Output("HHV of Up Fractal", Color = OutputColor.DarkBlue, Style = LineStyle.Points, Thickness = 3)]
        public IIndicatorDataSeries DisplayUpFractal { get { return _indicator.DisplayUpFractal; } }

        [Output("LLV of Down Fractal", Color = OutputColor.DarkRed, Style = LineStyle.Points, Thickness = 3)]
        public IIndicatorDataSeries DisplayDownFractal { get { return _indicator.DisplayDownFractal; } }

        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }


        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        public ITriggerDataSeries LongSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<ChaosFractalsIndicator>();
        }

        protected override void OnCalculate(int index)
        {
            // A setup is set only where the value differs from the one at index + 1. A bar whose
            // value equals its neighbour's, for example 1.2500 and 1.2500, gives no setup.
            LongSetup[index] =
                    !DownFractal[index].Equal(DownFractal[index + 1]).ToBool();

            ShortSetup[index] =
                    !UpFractal[index].Equal(UpFractal[index + 1]).ToBool();

            // Both setups are stored as series before this line because All.SignalRemove receives
            // each side's whole series along with the index.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index],
                                    All.SignalRemove(ShortSetup, LongSetup, index));

            // Called after both signals are set, so the triggers reflect this bar's final values.
            SetBuySellTriggers(index);
        }
    }
}
