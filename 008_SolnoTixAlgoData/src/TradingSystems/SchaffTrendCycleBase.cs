/*
 * Shared base for Schaff Trend Cycle trading systems. It declares the indicator inputs and
 * overbought and oversold levels. OnInitialize builds a SchaffTrendCycleIndicator from them, plus
 * two constant level series. It computes no signals itself: a subclass supplies OnCalculate and
 * reads Indicator, STCycle, STCOBLevel and STCOSLevel. All of these stay null until OnInitialize
 * has run.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// Carries no TradingSystem attribute of its own; subclasses supply the name, identifier and
    /// Format and reuse systemDescription through its protected access.
    /// </summary>
    public class SchaffTrendCycleBase : ExtendedTradingSystem
    {
        #region Constants
        /// <summary>
        /// Protected so each subclass can pass it as its Description. The half and quarter cycle
        /// lengths stated here are not computed in this class; the subclass shown divides Cycle by
        /// 4 for its fast line.
        /// </summary>
        protected const string systemDescription = @"
Overview

This trading system uses the Schaff Trend Cycle indicator and a Fast Schaff Trend Cycle indicator to generate signals for potential trading opportunities. The Schaff Trend Cycle sets its cycle length to 1/2 the Cycle Periods. The Fast Schaff Trend Cycle indicator sets its cycle length to 1/4 the Cycle Periods.

The signals are generated using the following logic:

Long Signal = (Fast Schaff TC is greater than its OverSold Level AND Fast Schaff TC is less than its OverBought Level AND Fast Schaff TC crosses above the Schaff TC) OR (Fast Schaff TC crosses above its OverSold Level AND Fast Schaff TC is greater than Schaff TC AND Fast Schaff TC is less than its OverBought Level)

Short Signal = (Fast Schaff TC crosses below Schaff TC AND Fast Schaff TC is less than its OverBought Level AND Fast Schaff TC is greater than its OverSold Level) OR (Fast Schaff TC crosses below its OverBought Level AND Fast Schaff TC is less than Shaff TC AND Fast Schaff TC is greater than its OverSold Level)

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

";
        #endregion
        #region Properties
        /// <summary>
        /// Set once in OnInitialize through the private setter. It is protected so subclasses can
        /// read other indicator series, such as St.
        /// </summary>
        protected SchaffTrendCycleIndicator Indicator { get; private set; }
        #endregion
        #region Parameter
        /// <summary>
        /// Copied, along with Sh, Lg and Cycle, into the indicator at creation, so all four are
        /// read only once for it.
        /// </summary>
        [Parameter("Schaff TC Price", ParameterType.Enumeration, 1, DefaultValue = DataSeriesType.MedianPrice)]
        [SystemProperty("Select the data source that the Schaff Trend Cycle indicators should use for its calculations.")]
        public DataSeriesType price { get; set; }

        [Parameter("Schaff TC Short-Term Periods", ParameterType.Integer, 2, DefaultValue = 23, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the shorter-term periods setting that the Schaff Trend Cycle indicators should use for its calculations")]
        public int Sh { get; set; }

        [Parameter("Schaff TC Long-Term Periods", ParameterType.Integer, 3, DefaultValue = 50, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the longer-term periods setting that the Schaff Trend Cycle indicators should use for its calculations")]
        public int Lg { get; set; }

        /// <summary>
        /// Also read by subclasses during calculation; the subclass shown divides it by 4 with
        /// integer division.
        /// </summary>
        [Parameter("Schaff TC Cycle Periods", ParameterType.Integer, 4, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the cycle periods setting that the Schaff Trend Cycle indicators should use for its calculations")]
        public int Cycle { get; set; }

        /// <summary>
        /// The bounds of 50 to 100 here and 0 to 50 for the oversold level keep the oversold level
        /// at or below the overbought one. Virtual, so a subclass may replace the property.
        /// </summary>
        [Parameter("Schaff TC OverBought Level", ParameterType.Integer, 5, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        [SystemProperty("Select the OverBought level for the Schaff Trend Cycle indicators + OB Levels.")]
        public virtual int STCOBL { get; set; }

        [Parameter("Schaff TC OverSold Level", ParameterType.Integer, 6, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        [SystemProperty("Select the OverSold level for the Schaff Trend Cycle indicators.")]
        public virtual int STCOSL { get; set; }

        #endregion
        #region Output
        /// <summary>
        /// Forwards the indicator's StCycle series; reading it before OnInitialize dereferences a
        /// null Indicator.
        /// </summary>
        [Output("Schaff TC", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        [SystemDataSeries("Displays the Schaff Trend Cycle indicator as part of this trading system.")]
        public IIndicatorDataSeries STCycle => this.Indicator.StCycle;

        /// <summary>
        /// Built from the value STCOBL held at initialization, passed as a plain int, so later
        /// changes to the property do not reach it.
        /// </summary>
        [Output("Schaff TC OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        [SystemDataSeries("Displays the Schaff Trend Cycle OverBought level as part of this trading system.")]
        public IDataSeries STCOBLevel { get; private set; }

        [Output("Schaff TC OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        [SystemDataSeries("Displays the Schaff Trend Cycle  OverSold level as part of this trading system.")]
        public IDataSeries STCOSLevel { get; private set; }

        #endregion



        #region Methods

        /// <summary>
        /// Runs the base initialization first, then creates the indicator and the level series. A
        /// subclass that overrides this must call it, or Indicator will not exist.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.Indicator = this.CreateIndicator<SchaffTrendCycleIndicator>(p =>

                     {
                         p.Price = this.price;
                         p.Lg = this.Lg;
                         p.Sh = this.Sh;
                         p.Cycle = this.Cycle;
                     });
            // Both levels are captured as constants from the current parameter values.
            STCOBLevel = CreateConstantSeries(STCOBL);
            STCOSLevel = CreateConstantSeries(STCOSL);
        }
        #endregion
    }
}
