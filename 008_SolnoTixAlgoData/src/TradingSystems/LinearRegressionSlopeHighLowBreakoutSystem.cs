/*
 * Turns the Linear Regression Slope into long and short breakout signals. OnInitialize must run
 * first, since it builds the slope indicator and the price series that OnCalculate reads. For each
 * bar, OnCalculate splits the slope into rising and falling histograms and builds high and low
 * bands from earlier slope values. It then marks breakouts through those bands and can wait for
 * the close to pass the breakout bar's high or low. Finally it filters the setups by the chosen
 * signal method before handing the bar to SetBuySellTriggers.
 */
using System;
using System.ComponentModel;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Data;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Linear Regression Slope High / Low Breakout System", "{C657ABCF-383C-4FC1-965B-92CCE9FCA146}", IsOverlay = true, Format = "Linear Regression Slope High / Low Breakout System\nLRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%\nLRS HHV (%LBP%) = %LRSHHV%, LRS LLV (%LBP%) = %LRSLLV%", Description = @"
Overview

This trading system uses the Linear Regression Slope indicator to generate trading signals.

Long Signal = Linear Regression Slope crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Linear Regression Slope crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class LinearRegressionSlopeHighLowBreakoutSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Close, high and low prices of the chart: the close is tested against the confirmation
        /// line, and the high and low supply that line's level.
        /// </summary>
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        /// <summary>
        /// Source of the slope values; the LRS output reads through this field, so LRS can only be
        /// used after OnInitialize has assigned it.
        /// </summary>
        private LinearRegressionSlopeIndicator _indicator;

        [Parameter("LRS Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        /// <summary>
        /// Number of earlier slope values the HHV and LLV bands span; with the default 20, the band
        /// at a bar covers the 20 bars before it.
        /// </summary>
        [Parameter("LRS High/Low Lookback Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int LBP { get; set; }

        /// <summary>
        /// With AlertForAll every setup becomes a signal; any other value routes the setups through
        /// SignalRemove against the opposite side.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// When Yes, a breakout alone is not a setup; the close must then cross the breakout bar's
        /// high or low within two bars.
        /// </summary>
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

        [Output("LRS", Color = OutputColor.Black, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries LRS { get { return _indicator.LRS; } }

        [Output("Upward Slope", Color = OutputColor.Blue, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Color = OutputColor.Red, Style = LineStyle.Histogram, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Zero Line", Color = OutputColor.Black, Style = LineStyle.Points, Thickness = 1, GroupName = "Fr1")]
        public IDataSeries LRSZeroLevel { get; private set; }

        [Output("LRS HHV", Color = OutputColor.Blue, Style = LineStyle.Points, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries LRSHHV { get; set; }

        [Output("LRS LLV", Color = OutputColor.Red, Style = LineStyle.Points, Thickness = 1, GroupName = "Fr1")]
        public IIndicatorDataSeries LRSLLV { get; set; }

        /// <summary>
        /// Confirmation level for longs: it holds a high price while a confirmed long breakout is
        /// pending and NaN otherwise; the short counterpart holds a low.
        /// </summary>
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Orange, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        /// <summary>
        /// Raw breakout flags, before price confirmation and the signal method are applied.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        /// <summary>
        /// Breakout flags after the price confirmation rule; these are what the signal method
        /// filters.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The indicator is configured from this system's four LRS parameters, so changing one
            // of them changes the slope every later step reads.
            _indicator = CreateIndicator<LinearRegressionSlopeIndicator>(i =>
            {
                i.PriceType = PriceType;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });

            // Price series read only by the confirmation logic in OnCalculate.
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);

            // Flat reference at zero drawn with the slope histogram.
            LRSZeroLevel = CreateConstantSeries(0);
        }

        /// <summary>
        /// The HHV and LLV bands are taken over the LBP bars before index, so they lag the slope by
        /// one bar however often an index is calculated.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            //
            //  Calculate upward / downward slope histogram values based on the slope direction
            //
            UpSlope[index] = If((LRS[index] >= LRS[index + 1]), LRS[index], double.NaN);
            // The two tests are complementary, so each bar with comparable values lands in exactly
            // one histogram: with LRS 0.5 now and 0.3 one bar earlier, UpSlope gets 0.5 and
            // DownSlope gets NaN, and an unchanged slope counts as upward.
            DownSlope[index] = If((LRS[index] < LRS[index + 1]), LRS[index], double.NaN);

            //
            //  Calculate long & short entry signals
            //
            LRSHHV[index] = All.HHV(LRS, index + 1, LBP);
            // Starting at index + 1 keeps the current slope out of its own band; otherwise the
            // current value would always sit at or inside the band it is compared against.
            LRSLLV[index] = All.LLV(LRS, index + 1, LBP);

            // Long breakout is LRS against the HHV band; the short side reuses the same helper
            // with the LLV band passed first, which is how it asks for the opposite direction.
            LongEntryCond1[index] = All.Cross(LRS, LRSHHV, index);
            // A BarsSince of two or fewer bounds the confirmation window to the latest long
            // breakout and the bars just after it.
            var cond3long = All.BarsSince(LongEntryCond1, index) <= 2;
            // Because If is an ordinary method, ValueWhen is evaluated on every bar even when
            // confirmation is off. Its result is kept only when confirmation is on and the window
            // is open, and then it is the high of the bar where ValueWhen finds LongEntryCond1
            // true.
            LongEntryCond3_PCL[index] = If(cond3long && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);
            // The close is tested against that level on every bar, but the next line uses the
            // result only when confirmation is on.
            var xUpPCL = All.Cross(_c, LongEntryCond3_PCL, index);

            // Without confirmation the raw breakout is the setup; with it, a setup needs both an
            // open window and the close crossing the confirmation level on this bar.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], cond3long && xUpPCL);

            // Mirror of the long steps using LLV and the low price; keep the two sides matched
            // when changing either.
            ShortEntryCond1[index] = All.Cross(LRSLLV, LRS, index);
            var cond3short = All.BarsSince(ShortEntryCond1, index) <= 2;
            ShortEntryCond3_PCL[index] = If(cond3short && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]), double.NaN);
            var xdownPCL = All.Cross(ShortEntryCond3_PCL, _c, index);

            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], cond3short && xdownPCL);

            // SignalRemove is also evaluated on every bar whatever the method, for the same reason
            // as ValueWhen above; the long call passes LongSetup first and the short call reverses
            // the pair.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Called last, once both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
