/*
 * Turns the Linear Regression Slope into breakout signals. On each bar, OnCalculate compares LRS
 * with the highest and lowest LRS of the prior LBP bars and marks a crossing as a raw breakout. If
 * confirmation is on, it also waits up to two bars for the Close to cross the breakout bar's High
 * or Low before raising a setup. OnInitialize must run first, because it builds the slope
 * indicator that LRS reads and the High, Close and Low series used for confirmation. The setups
 * then become LongSignal and ShortSignal according to SDS, and SetBuySellTriggers ends each bar's
 * pass.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(
        "Linear Regression Slope High / Low Breakout System",
        "{C657ABCF-383C-4FC1-965B-92CCE9FCA146}",
        Format = "Linear Regression Slope High / Low Breakout System\r\n" +
                 "LRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%\r\n" +
                 "LRS HHV (%LBP%) = %LRSHHV%, LRS LLV (%LBP%) = %LRSLLV%",
        IsOverlay = true,
        Description = "\r\nOverview\r\n\r\n" +
                      "This trading system uses the Linear Regression Slope indicator to generate trading signals.\r\n\r\n" +
                      "Long Signal = Linear Regression Slope crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars\r\n\r\n" +
                      "Short Signal = Linear Regression Slope crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars\r\n\r\n" +
                      "You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\n" +
                      "Note: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n"
    )]
    public class LinearRegressionSlopeHighLowBreakoutSystem : ExtendedTradingSystem
    {
        // _h and _l give the breakout bar's High or Low as the confirmation level, and _c is the
        // Close that must cross that level.
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

        // Built in OnInitialize from the four LRS parameters. LRS reads through it, so the field
        // is null and LRS is unusable until then.
        private LinearRegressionSlopeIndicator _indicator;
        
        [Parameter("LRS Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        // Window for the HHV/LLV bands. With the default of 20, the bands span the 20 bars before
        // the current one.
        [Parameter("LRS High/Low Lookback Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int LBP { get; set; }

        // AlertForAll passes every setup through. Any other value filters each side through
        // All.SignalRemove against the opposite side's setup.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }
        
        // With No, a raw LRS band crossing is already a setup. With Yes, the setup waits for the
        // Close crossing built in OnCalculate.
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

        [Output("LRS", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IIndicatorDataSeries LRS { get { return _indicator.LRS; } } 

        [Output("Upward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue, GroupName = "Fr1")]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Red, GroupName = "Fr1")]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Zero Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IDataSeries LRSZeroLevel { get; private set; }

        [Output("LRS HHV", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue, GroupName = "Fr1")]
        public IIndicatorDataSeries LRSHHV { get; set; }
        
        [Output("LRS LLV", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red, GroupName = "Fr1")]
        public IIndicatorDataSeries LRSLLV { get; set; }

        // Confirmation level, plotted as points. It is set only while confirmation is on and the
        // latest breakout is at most two bars old, and is NaN otherwise.
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        // Per-bar booleans with no plotted output. Cond1 holds the raw LRS band crossing, and
        // Setup holds the result after the optional price confirmation.
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        // Calls base.OnInitialize first and then hands the LRS parameters to the indicator. The
        // price series and the constant zero line are also created here, so OnCalculate can index
        // them.
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<LinearRegressionSlopeIndicator>(i =>
            {
                i.PriceType = PriceType;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            
            LRSZeroLevel = CreateConstantSeries(0);
        }

        // Hold the latest band values between calls. Each bar overwrites them before they are
        // copied into LRSHHV and LRSLLV.
        private double hhv = double.NaN;
        private double llv = double.NaN;
        
        protected override void OnCalculate(int index)
        {
            // Splits the histogram by direction against the previous bar (index + 1). A rising or
            // unchanged value plots in UpSlope and a falling one in DownSlope, and the other
            // series gets NaN so each bar shows only once. For example, LRS 0.4 after 0.4 goes to
            // UpSlope.
            UpSlope[index] = If(LRS[index] >= LRS[index + 1], LRS[index], double.NaN);
            DownSlope[index] = If(LRS[index] < LRS[index + 1], LRS[index], double.NaN);
            
            // LRSHHV is the HHV of the bars before this one, so the band lags the slope by one bar
            // and the slope can cross it. Including the current value in the band would mean the
            // slope could never cross above it.
            hhv = All.HHV(LRS, index + 1, LBP); LRSHHV[index] = hhv;
            // Same one-bar lag as the HHV band, so a new low of LRS can cross below it.
            llv = All.LLV(LRS, index + 1, LBP); LRSLLV[index] = llv;
            
            // Long Entry Conditions
            LongEntryCond1[index] = All.Cross(LRS, LRSHHV, index);
            // True while the latest long breakout is at most two bars back. This bounds the window
            // in which price confirmation can still happen.
            var pCond1 = (All.BarsSince(LongEntryCond1, index) <= 2);
            // The level is the High taken at a bar where LongEntryCond1 was true, and it is kept
            // only inside the window. Outside it the value is NaN, so there is no level for the
            // Close to cross.
            LongEntryCond3_PCL[index] = If(pCond1 && (PriceConfirmation == YesNo.Yes), All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            var pCond2 = All.Cross(_c, LongEntryCond3_PCL, index);
            // Without confirmation, the raw breakout is the setup. With it, the Close must cross
            // above the level while the window is still open.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], pCond1 && pCond2);

            // Short Entry Conditions
            ShortEntryCond1[index] = All.Cross(LRSLLV, LRS, index);
            // The arguments to Cross on the line above are swapped relative to the long side, so
            // it detects LRS dropping through its LLV band. The window and the Low-based level
            // mirror the long logic.
            var pCond3 = (All.BarsSince(ShortEntryCond1, index) <= 2);
            ShortEntryCond3_PCL[index] = If(pCond3 && (PriceConfirmation == YesNo.Yes), All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
            // Detects the Close falling below the Low level, written as the level crossing the
            // Close with the arguments swapped.
            var pCond4 = All.Cross(ShortEntryCond3_PCL, _c, index);
            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], pCond3 && pCond4);

            // Entry Signals
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            // As with LongSignal, SDS chooses between the raw setup and All.SignalRemove, here
            // with ShortSetup filtered against LongSetup.
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            
            // Runs last, after both signals for this bar have been written.
            SetBuySellTriggers(index);
        }
    }
}
