/*
 * Generates Gann-based entry and exit triggers and turns them into buy and sell orders, entering
 * only when two oscillators agree with a crossing between the close and the HiLo activator.
 * OnInitialize builds the swing, trend and HiLo indicators, plus constant +0.5 and -0.5 series
 * that serve as crossing thresholds. Each OnCalculate call derives the entry and exit conditions
 * and gates them with the LongTradeAlert and ShortTradeAlert fields left by the previous call. It
 * then updates those fields through All.SignalFlag and opens or closes positions depending on the
 * current position counts. Because the alert fields carry state between calls, the results depend
 * on OnCalculate running through the bars in sequence.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Gann Basic \"Swing Chartist\" System", "{BED726D1-7FEB-4989-BC4B-BE4204A1A5FA}", IsOverlay = true, Format = "Gann Basic \"Swing Chartist\" System\nGann HiLo Activator (%Lb%,%Mat%) = %HiLo%\nGann Swing Osc. = %TD1%\nGann Trend Osc. = %Tdv%", Description = "Overview\n\nThis trading system uses the Gann HiLo Activator, Gann Swing Oscillator, and Gann Trend Oscillator indicators to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = Gann Trend Oscillator = +1 AND Gann Swing Oscillator = +1 AND the Close price crosses above the Gann HiLo Activator\n\nLong Exit = Close price crosses below the Gann Hi/Lo Activator\n\nShort Entry = Gann Trend Oscillator = -1 AND Gann Swing Oscillator = -1 AND the Close price crosses below the Gann HiLo Activator\n\nShort Exit = Close price crosses above the Gann Hi/Lo Activator\t\n")]
    public class GannBasicSwingChartistSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        //Indicator declaration
        private GannHiLoActivatorIndicator _gannHiLoActivator;
        private GannSwingOscillatorIndicator _gannSwingOscillatorIndicator;
        private GannTrendOscillatorIndicator _gannTrendOscillatorIndicator;

        //Temp Series
        IDataSeries _05Series, _neg05Series, C;

        //Input Parameters
        [Parameter("Gann HiLo Lookback Periods", DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Lb { get; set; }
        [Parameter("Gann HiLo MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public Enums.MovingAverageType Mat { get; set; }

        //Output Parameters
        [Output("Gann HiLo Activator", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries HiLo { get { return _gannHiLoActivator.HiLo; } }

        [Output("Gann Swing Osc.", Color = OutputColor.Purple, Style = LineStyle.Solid, Thickness = 2, GroupName="Swing")]
        public IIndicatorDataSeries TD1 { get { return _gannSwingOscillatorIndicator.Osc; } }

        [Output("Gann Trend Osc.", Color = OutputColor.Teal, Style = LineStyle.Solid, Thickness = 2, GroupName = "Trend")]
        public IIndicatorDataSeries Tdv { get { return _gannTrendOscillatorIndicator.Tdv; } }

        //Temp variables
        Boolean LongTradeAlert = false;
        Boolean ShortTradeAlert = false;

        //Output features
        [Alert("Long entry signal detected! Gann Swing Osc. = +1, Gann Trend Osc. = +1, and Close price crossed above Gann HiLo Activator.", "others")]
        [Trigger("Long Entry Signal")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Alert("Long exit signal detected! Close price crossed below Gann HiLo Activator.", "others")]
        [Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short entry signal detected! Gann Swing Osc. = -1, Gann Trend Osc. = -1, and Close price crossed below Gann HiLo Activator.", "others")]
        [Trigger("Short Entry Signal")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Alert("Short exit signal detected! Close price crossed above Gann HiLo Activator.", "others")]
        [Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _05Series = CreateConstantSeries(.5);
            _neg05Series = CreateConstantSeries(-.5);
            C = CreateSeries(DataSeriesType.Close);

            _gannSwingOscillatorIndicator = CreateIndicator<GannSwingOscillatorIndicator>(null);
            _gannTrendOscillatorIndicator = CreateIndicator<GannTrendOscillatorIndicator>(null);
            // Only the HiLo activator takes the user's lookback and MA type; both oscillators are
            // created with no configuration action.
            _gannHiLoActivator = CreateIndicator<GannHiLoActivatorIndicator>(p => { p.Period = Lb; p.Mat = Mat; });
        }

        protected override void OnCalculate(int index)
        {
            //Long Entry Lookback
            Boolean longEntryLB = TD1[index].Equal(1).ToBool() || All.Cross(TD1, _05Series, index);
            Boolean longEntryTLB = Tdv[index].Equal(1).ToBool() || All.Cross(Tdv, _05Series, index);
            Boolean longEntryCLB = All.Cross(C, HiLo, index);
            Boolean LongEntry = longEntryLB && longEntryTLB && longEntryCLB;

            //Long Exit Lookback
            Boolean longExit = All.Cross(HiLo, C, index);

            //Short Entry Lookback
            Boolean shortEntryLB = TD1[index].Equal(-1).ToBool() || All.Cross(_neg05Series, TD1, index);
            Boolean shortEntryTLB = Tdv[index].Equal(-1).ToBool() || All.Cross(_neg05Series, Tdv, index);
            Boolean shortEntryCLB = All.Cross(HiLo, C, index);
            Boolean shortEntry = shortEntryLB && shortEntryTLB && shortEntryCLB;

            //Short Exit Lookback
            Boolean shortExit = All.Cross(C, HiLo, index);

            //Entry Signal
            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntry) || (!LongTradeAlert && shortExit && longEntryLB && longEntryTLB);
            LongExitSignal[index] = LongTradeAlert && longExit;
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && shortEntry) || (!ShortTradeAlert && longExit && shortEntryLB && shortEntryTLB);
            ShortExitSignal[index] = ShortTradeAlert && shortExit;

            // The flags are recomputed after this bar's signals are written, so those signals
            // decide what the next call sees.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Orders are gated on the live position counts. A buy opens only when none is held and
            // closes only when one exists, and sells work the same way.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
