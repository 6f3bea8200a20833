/*
 * Generates signals when a linear regression slope crosses fixed entry levels. OnInitialize
 * creates a LinearRegressionSlopeIndicator and three constant series for zero and the two levels.
 * OnCalculate splits the slope into rising and falling histogram parts and derives long and short
 * setups from crosses of the levels. It converts the setups to signals according to SDS before
 * calling SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Linear Regression Slope Cross System", "{5EF01807-87F1-4349-8392-6A7FE183F23D}", IsOverlay = false,
        Format = @"Linear Regression Slope Cross System
LRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%, LRS LL = %LRSLL%, LRS SL = %LRSSL%",
Description = @"
Overview

This trading system uses the Linear Regression Slope indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = LRS crosses above its Long Entry Level

Short Signal = LRS crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class LinearRegressionSlopeCrossSystem : ExtendedTradingSystem
    {
        private LinearRegressionSlopeIndicator _indicator;

        [Parameter("LRS Regression Periods",
             ParameterType.Integer,
             DefaultValue = 13,
             MinValue = 1)]
        public Int32 RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public Int32 SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        /// <summary>
        /// Declared with MinValue 0, while the short level is declared between -9999 and 0, so with
        /// the defaults both levels sit on the zero line.
        /// </summary>
        [Parameter("LRS Long Entry Level", ParameterType.Double, DefaultValue = 0, MinValue = 0)]
        public double LRSLL { get; set; }

        [Parameter("LRS Short Entry Level", ParameterType.Double, DefaultValue = 0, MaxValue = 0, MinValue = -9999)]
        public double LRSSL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("LRS", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black)]
        public IIndicatorDataSeries LRS
        {
            get { return _indicator.LRS; }
        }

        /// <summary>
        /// UpSlope and DownSlope are written on every bar, one with the slope value and the other
        /// with NaN, so each bar shows in exactly one of the two histograms.
        /// </summary>
        [Output("Upward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSLLevel { get; private set; }

        [Output("LRS Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSSLevel { get; private set; }

        [Output("LRS Zero Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries LRSZeroLevel { get; private set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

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
            // The constant series receive the level parameters as they are when OnInitialize runs.
            LRSZeroLevel = CreateConstantSeries(0);
            LRSLLevel = CreateConstantSeries(LRSLL);
            LRSSLevel = CreateConstantSeries(LRSSL);
        }

        protected override void OnCalculate(Int32 index)
        {
            // Compares with the previous bar at index + 1, and equality counts as upward: LRS 0.5
            // after 0.5 goes to UpSlope, while 0.4 after 0.5 goes to DownSlope.
            UpSlope[index] = If(LRS[index] >= LRS[index + 1],
                     LRS[index],
                     Double.NaN);
            DownSlope[index] = If(LRS[index] < LRS[index + 1],
                     LRS[index],
                     Double.NaN);
            // Long setup is LRS crossing up through LRSLLevel; short setup is LRS crossing down
            // through LRSSLevel, expressed by putting the level first. With LRSLL = 0.2, a move
            // from 0.1 on the previous bar to 0.3 is such a long crossing.
            LongSetup[index] = All.Cross(LRS, LRSLLevel, index);
            ShortSetup[index] = All.Cross(LRSSLevel, LRS, index);
            // Both If branches are evaluated before the choice, so SignalRemove is called on every
            // bar even under AlertForAll. The setups must already be written for this bar because
            // SignalRemove reads both series.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll,
              LongSetup[index],
              All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll,
                ShortSetup[index],
                All.SignalRemove(ShortSetup, LongSetup, index));
            SetBuySellTriggers(index);
        }
    }
}
