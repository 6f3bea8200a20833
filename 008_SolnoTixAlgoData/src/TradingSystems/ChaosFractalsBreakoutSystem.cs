/*
 * Turns breakouts through the Chaos Fractals levels into long and short signals, with an optional
 * confirmation step and a choice of signal filtering. OnInitialize creates the indicator with no
 * configuration, along with the Close, High and Low series. For each index, OnCalculate builds
 * each side in stages: a raw breakout flag (Cond1), a window of up to two bars after it, a
 * confirmation line from the breakout bar's High or Low (Cond3_PCL), the setup, and the signal.
 * The long and short chains mirror each other and meet only in All.SignalRemove, where each side's
 * setup is passed alongside the other's.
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



    //Chaos Fractals Breakout System
    [TradingSystem("Chaos Fractals Breakout System", "{7FD78344-B9A6-4E6D-AFF5-6D7EA83F42BF}",
        Format = "Chaos Fractals Breakout System" +
                 "\nMost Recent Up-Fractal = %UpFractal%" +
                 "\nMost Recent Down-Fractal = %DownFractal%", IsOverlay = true,
        Description = "\nOverview" +
                      "\n\nThis trading system uses the Chaos Fractals indicator to generate signals for potential trading opportunities." +
                      "\n\nThe signals are generated using the following logic:" +
                      "\n\nLong Signal = Price breaks out above the most recent Up Fractal; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars" +
                      "\n\nShort Signal = Price breaks out below the most recent Down Fractal; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars" +
                      "\n\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system." +
                      "\n\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use." +
                      "\n\t\t\n")]
    public class ChaosFractalsBreakoutSystem : ExtendedTradingSystem
    {
        //Private
        private ChaosFractalsIndicator _indicator;
        // Close series, crossed against the fractal levels and against the confirmation lines.
        private IDataSeries _c;
        // High series, from which the long confirmation line is picked.
        private IDataSeries _h;
        // Low series, from which the short confirmation line is picked.
        private IDataSeries _l;

        //Parameters
        [Parameter("Require Price Confirmation of Breakout?", DefaultValue = YesNo.Yes)]
        public YesNo PriceConfirmation { get; set; }

        // Read on every OnCalculate call; only AlwaysInTheMarket sends the setups through
        // All.SignalRemove.
        [Parameter("Method for Generating Signals", DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        // UpFractal and DownFractal are the levels the Close crosses; the two Display outputs are
        // only forwarded for drawing.
        [Output("Up Fractal", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries UpFractal => _indicator.UpFractal;

        [Output("Down Fractal", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DownFractal => _indicator.DownFractal;

        [Output("HHV of Up Fractal", Color = OutputColor.DarkBlue, Thickness = 3, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DisplayUpFractal => _indicator.DisplayUpFractal;

        [Output("LLV of Down Fractal", Color = OutputColor.DarkRed, Thickness = 3, Style = LineStyle.Dot)]
        public IIndicatorDataSeries DisplayDownFractal => _indicator.DisplayDownFractal;

        // Written in OnCalculate and then passed to All.Cross with _c as the level Close must
        // cross to confirm a long setup.
        [Output("Long Signal PCL", Color = OutputColor.Green, Thickness = 2, Style = LineStyle.Dot)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        // The short counterpart, built from _l and crossed with the argument order reversed.
        [Output("Short Signal PCL", Color = OutputColor.Orange, Thickness = 2, Style = LineStyle.Dot)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        // Overridden to attach the Trigger and Alert attributes; its values are still assigned in
        // OnCalculate.
        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        // Raw long breakout flag per index. BarsSince counts from it, and ValueWhen uses it as the
        // condition for picking the High.
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        // Raw short breakout flag, used the same way with the Low.
        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        // Kept as series rather than locals because All.SignalRemove takes the whole setup series
        // for both sides.
        public ITriggerDataSeries ShortSetup { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Passing null gives no configuration action, unlike the oscillator systems, which set
            // parameters through a lambda.
            _indicator = CreateIndicator<ChaosFractalsIndicator>(null);

            // All three price series are created here, before any OnCalculate call reads them.
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // Close is the first argument and UpFractal the second; the short side reverses this
            // order.
            LongEntryCond1[index] = All.Cross(_c, UpFractal, index);
            // The window holds while BarsSince returns 0, 1 or 2. Example: a breakout three bars
            // back gives 3, and the window is closed.
            var longEntryPcl = All.BarsSince(LongEntryCond1, index) <= 2;
            // The confirmation line is the High of the most recent breakout bar, drawn only inside
            // that window. It is filled only when PriceConfirmation is Yes, so with No it is
            // always NaN.
            LongEntryCond3_PCL[index] = If(longEntryPcl && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            // Computed for every index even when PriceConfirmation is No; the result is used only
            // by the Yes branch below.
            var longEntryCond3Signal = All.Cross(_c, LongEntryCond3_PCL, index);
            // No takes the raw breakout bar as the setup. Yes requires the window plus the cross
            // of the breakout High.
            LongSetup[index] = PriceConfirmation == YesNo.No ? LongEntryCond1[index] : (longEntryPcl && longEntryCond3Signal);

            // Mirror of the long test, with DownFractal passed first and Close second.
            ShortEntryCond1[index] = All.Cross(DownFractal, _c, index);
            // Uses the same rule of at most two bars, applied to the short breakout flag.
            var shortEntryPcl = All.BarsSince(ShortEntryCond1, index) <= 2;
            // Takes the value from _l, the Low, where the long side takes it from _h, the High.
            ShortEntryCond3_PCL[index] = If(shortEntryPcl && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
            // The confirmation line comes first and Close second, the reverse of the long cross.
            var shortEntryCond3Signal = All.Cross(ShortEntryCond3_PCL, _c, index);
            // Same PriceConfirmation choice as the long setup, applied to the short series.
            ShortSetup[index] = PriceConfirmation == YesNo.No ? ShortEntryCond1[index] : (shortEntryPcl && shortEntryCond3Signal);

            // The AlwaysInTheMarket choice calls SignalRemove with the opposite setup series.
            // The other method passes the raw setup through.
            LongSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket,
                All.SignalRemove(LongSetup, ShortSetup, index),
                LongSetup[index]);

            // Mirror of the long signal, with ShortSetup first and LongSetup as the opposite
            // series.
            ShortSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket,
                All.SignalRemove(ShortSetup, LongSetup, index),
                ShortSetup[index]);

            // Called once both signals for this index are assigned.
            SetBuySellTriggers(index);
        }
    }
}
