/*
 * Signals a reversal whenever a Chaos Fractals level changes value: a change in DownFractal makes
 * a long setup, and a change in UpFractal a short one. OnInitialize creates the indicator with no
 * configuration. OnCalculate compares each fractal at index with its value at index + 1, then,
 * according to SDS, chooses between the raw setups and All.SignalRemove, and finally calls
 * SetBuySellTriggers. The fractal outputs forward to the indicator, so they throw
 * NullReferenceException if read before OnInitialize.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Utilities;



    //Chaos Fractals Reversal System
    [TradingSystem("Chaos Fractals Reversal System", "{0493C24C-1D04-4E50-92C2-4EAB75BC0050}",
        Format = "Chaos Fractals Reversal System" +
                 "\nMost Recent Up-Fractal = %UpFractal%" +
                 "\nMost Recent Down-Fractal = %DownFractal%", IsOverlay = true,
        Description = "\nOverview" +
                      "\n\nThis trading system uses the Chaos Fractals indicator to generate signals for potential trading opportunities." +
                      "\n\nThe signals are generated using the following logic:" +
                      "\n\nLong Signal = Price forms a new Down Fractal" +
                      "\n\nShort Signal = Price forms a new Up Fractal" +
                      "\n\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system." +
                      "\n\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use." +
                      "\n\n")]
    public class ChaosFractalsReversalSystem : ExtendedTradingSystem
    {
        //Private
        private ChaosFractalsIndicator _indicator;

        //Parameters
        [Parameter("Method for Generating Signals", DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// Forwarded from the indicator; each short setup compares two adjacent values of this
        /// series.
        /// </summary>
        [Output("Up Fractal", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries UpFractal => _indicator.UpFractal;

        /// <summary>
        /// Forwarded from the indicator; each long setup compares two adjacent values of this
        /// series.
        /// </summary>
        [Output("Down Fractal", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DownFractal => _indicator.DownFractal;

        /// <summary>
        /// Both Display outputs are only forwarded for drawing; OnCalculate does not read them.
        /// </summary>
        [Output("HHV of Up Fractal", Color = OutputColor.DarkBlue, Thickness = 3, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DisplayUpFractal => _indicator.DisplayUpFractal;

        [Output("LLV of Down Fractal", Color = OutputColor.DarkRed, Thickness = 3, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DisplayDownFractal => _indicator.DisplayDownFractal;

        [Output("Long Signal PCL", Color = OutputColor.Green, Thickness = 2, Style = LineStyle.Dot)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Orange, Thickness = 2, Style = LineStyle.Dot)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        /// <summary>
        /// Both setup series are kept as series because All.SignalRemove takes them whole, each
        /// paired with the opposite side.
        /// </summary>
        public ITriggerDataSeries ShortSetup { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Passing null gives no configuration action; this system has no indicator parameters
            // to copy.
            _indicator = CreateIndicator<ChaosFractalsIndicator>(null);
        }

        protected override void OnCalculate(int index)
        {
            // True when the two DownFractal values differ. Example: 1.18 against 1.20 gives true;
            // 1.20 against 1.20 gives false.
            LongSetup[index] = !LogicalExtension.ToBool(LogicalExtension.Equal(DownFractal[index], DownFractal[index + 1]));

            // The same test on UpFractal: any change in its value between the two positions makes
            // a short setup.
            ShortSetup[index] = !LogicalExtension.ToBool(LogicalExtension.Equal(UpFractal[index], UpFractal[index + 1]));

            // The AlertForAll choice passes the raw setup through. The other method calls
            // SignalRemove with the opposite setup series.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll,
                LongSetup[index],
                All.SignalRemove(LongSetup, ShortSetup, index));

            // Any SDS value other than AlertForAll takes the All.SignalRemove path, with
            // ShortSetup first and LongSetup second.
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll,
                ShortSetup[index],
                All.SignalRemove(ShortSetup, LongSetup, index));

            // Called after both signals for this index are assigned.
            SetBuySellTriggers(index);
        }
    }
}
