/*
 * Plots a linear-regression slope line, splits it by direction, and signals when it crosses
 * user-set long and short entry levels. OnInitialize builds the slope indicator and three constant
 * series for zero, the long level and the short level. OnCalculate splits LRS into rising and
 * falling outputs, records raw crossings in LongSetup and ShortSetup, and emits them either all or
 * through SignalRemove depending on SDS. SetBuySellTriggers runs last.
 */
using System;
using System.Linq;
using IxneDor;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;

using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Linear Regression Slope Cross System",
        "{5EF01807-87F1-4349-8392-6A7FE183F23D}",
        Format = "Linear Regression Slope Cross System\nLRS (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %LRS%, LRS LL = %LRSLL%, LRS SL = %LRSSL%",
        IsOverlay = false,
        Description =
@"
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
        #region Variables            
            /// <summary>
            /// Source of LRS. It is null until OnInitialize, so reading the LRS getter earlier
            /// throws.
            /// </summary>
            LinearRegressionSlopeIndicator _indicator;
        #endregion        


        #region Parameters
        [Parameter("LRS Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("LRS Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("LRS Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRS Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        /// <summary>
        /// Bounded at or above 0, while the short level below is bounded at or below 0. Together
        /// these keep the long level from sitting under the short one.
        /// </summary>
        [Parameter("LRS Long Entry Level", ParameterType.Double, DefaultValue = 0d, MinValue = 0d)]
        public double LRSLL { get; set; }

        [Parameter("LRS Short Entry Level", ParameterType.Double, DefaultValue = 0d, MinValue = -9999d, MaxValue = 0d)]
        public double LRSSL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion


        #region Output
        [Output("LRS", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries LRS { get { return _indicator.LRS; } }

        [Output("Upward Slope", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("Downward Slope", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries DownSlope { get; set; }

        [Output("LRS Long Entry Level", Color = OutputColor.Blue, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries LRSLLevel { get; private set; }

        [Output("LRS Short Entry Level", Color = OutputColor.Blue, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries LRSSLevel { get; private set; }

        [Output("LRS Zero Line", Color = OutputColor.Black, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries LRSZeroLevel { get; private set; }

        /// <summary>
        /// Raw level crossings are kept as series so that SignalRemove can weigh them across bars.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        #endregion


        #region Overrides
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<LinearRegressionSlopeIndicator>(i => {
                i.PriceType = PriceType;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });


            LRSZeroLevel = CreateConstantSeries(0);
            // The levels are turned into constant series once, here. OnCalculate compares against
            // these series and does not reread LRSLL or LRSSL.
            LRSLLevel = CreateConstantSeries(LRSLL);
            LRSSLevel = CreateConstantSeries(LRSSL);
        }


        protected override void OnCalculate(int index)
        {
            // Exactly one of UpSlope and DownSlope holds LRS on a bar, and the other gets NaN. A
            // flat slope counts as up. Example: LRS 0.5 after 0.3 fills UpSlope only. If either
            // LRS value is NaN, both comparisons are false and both outputs are NaN.
            UpSlope[index] = If(LRS[index] >= LRS[index + 1], LRS[index], double.NaN);
            DownSlope[index] = If(LRS[index] < LRS[index + 1], LRS[index], double.NaN);           

            // LRS first against the long level gives the long setup, and the short level first
            // gives the short setup. With both levels at their default of 0, the two tests watch
            // the same line from opposite sides.
            LongSetup[index] = All.Cross(LRS, LRSLLevel, index);
            ShortSetup[index] = All.Cross(LRSSLevel, LRS, index);


            // Both branch arguments of If are evaluated, so SignalRemove runs on every bar even
            // under AlertForAll.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));


            // Called once both signals for this index are final.
            SetBuySellTriggers(index);
        }
        #endregion
    }
}
