/*
 * Turns breakouts through the Chaos Fractals levels into long and short signals. On each bar,
 * OnCalculate first marks the close crossing above the up-fractal or below the down-fractal. When
 * price confirmation is on, it keeps a level taken from the breakout bar's High or Low for that
 * bar and the two after it, and requires the close to cross that level. The resulting setups are
 * either passed through as signals or handed to All.SignalRemove, depending on the signal method.
 * Series written earlier in the same call are read back by BarsSince and ValueWhen, so the order
 * of steps matters.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chaos Fractals Breakout System", "{7FD78344-B9A6-4E6D-AFF5-6D7EA83F42BF}",
         Format =
             @"Chaos Fractals Breakout System
Most Recent Up-Fractal = %UpFractal%
Most Recent Down-Fractal = %DownFractal%",
         IsOverlay = true,
         Description = @"
Overview

This trading system uses the Chaos Fractals indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the most recent Up Fractal; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the most recent Down Fractal; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
		
")]
    public class ChaosFractalsBreakoutSystem : ExtendedTradingSystem
    {
        private ChaosFractalsIndicator _indicator;
        /// <summary>
        /// Close, High and Low series used for the breakout cross and for the confirmation level.
        /// </summary>
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }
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


        [Trigger("Long Signal")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }


        /// <summary>
        /// Per-bar intermediate states, stored as series so that BarsSince, ValueWhen and
        /// SignalRemove can look back at earlier bars.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        public ITriggerDataSeries LongSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<ChaosFractalsIndicator>();

            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // This must be written before the BarsSince call below so the current bar is part of
            // what it scans. A result of 2 or less puts index inside the breakout bar's
            // confirmation window.
            LongEntryCond1[index] = All.Cross(_c, UpFractal, index);
            var myLongEnt = All.BarsSince(LongEntryCond1, index) <= 2;

            // With confirmation on and inside the window, the level is the High that ValueWhen
            // finds on the most recent bar where LongEntryCond1 held. For example, a breakout bar
            // with High 105 means the close must cross above 105. Outside the window, or with
            // confirmation off, the level is NaN.
            LongEntryCond3_PCL[index] = If(
                myLongEnt &&
                PriceConfirmation == YesNo.Yes,
                All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]),
                double.NaN);

            var myLongEnt1 = All.Cross(_c, LongEntryCond3_PCL, index);

            // Without confirmation, the raw breakout is the setup. With confirmation, the setup
            // needs both the window and the close crossing the confirmation level on this bar.
            LongSetup[index] =
                PriceConfirmation == YesNo.No
                    ? LongEntryCond1[index]
                    : !myLongEnt
                        ? false
                        : myLongEnt1;



            // The argument order is swapped from the long side, so this marks the close moving
            // below the down-fractal. The short steps then mirror the long ones, using Low instead
            // of High.
            ShortEntryCond1[index] = All.Cross(DownFractal, _c, index);
            var myShortEnt = All.BarsSince(ShortEntryCond1, index) <= 2;

            ShortEntryCond3_PCL[index] = If(
                myShortEnt &&
                PriceConfirmation == YesNo.Yes,
                All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]),
                double.NaN);

            var myShortEnt1 = All.Cross(ShortEntryCond3_PCL, _c, index);

            ShortSetup[index] =
                PriceConfirmation == YesNo.No
                    ? ShortEntryCond1[index]
                    : !myShortEnt
                        ? false
                        : myShortEnt1;

            // AlertForAll passes each setup through unchanged; any other method lets
            // All.SignalRemove filter the setup against the opposite side's setup series.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Called after both signals are set, so the triggers use this bar's final values.
            SetBuySellTriggers(index);
        }
    }
}
