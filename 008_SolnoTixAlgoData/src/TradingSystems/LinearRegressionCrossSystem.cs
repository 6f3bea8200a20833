/*
 * Compares two linear-regression lines, each built from its own price, period and pre-smoothing
 * settings, and signals when one crosses the other. OnInitialize creates both indicators from the
 * Fast and Slow parameter groups. OnCalculate reads their Line outputs through FastLri and
 * SlowLri, writes cross signals and above/below trend flags for each bar, then calls
 * SetBuySellTriggers. The two indicators share no state: only the parameters each one receives,
 * and which is passed first to All.Cross, make one fast and the other slow.
 */
using System;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Linear Regression Cross System",
        "{72E5A7A8-BB0B-4406-BB29-20ACAADC1E98}",
        Format = "Linear Regression Cross System\nFast LRI (%FastRegPeriods%,%FastPrice%,%FastSmoothPeriods%,%FastSmoothType%) = %FastLri%\nSlow LRI (%SlowRegPeriods%,%SlowPrice%,%SlowSmoothPeriods%,%SlowSmoothType%) = %SlowLri%",
        IsOverlay = true,
        Description =
@"
Overview

This trading system uses fast and slow Linear Regression indicators to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast Linear Regression Indicator crosses above Slow Linear Regression Indicator

Long Exit = Fast Linear Regression Indicator crosses below Slow Linear Regression Indicator

Short Entry = Fast Linear Regression Indicator crosses below Slow Linear Regression Indicator

Short Exit = Fast Linear Regression Indicator crosses above Slow Linear Regression Indicator

")]
    public class LinearRegressionCrossSystem : ExtendedTradingSystem
    {
        #region Variables
        /// <summary>
        /// Two instances of the same indicator type. FastLri and SlowLri read these fields, so
        /// those getters throw before OnInitialize assigns them.
        /// </summary>
        private LinearRegressionIndicator _fastIndicator;
        private LinearRegressionIndicator _slowIndicator;
        #endregion
        

        #region Parameters
        [Parameter("Fast Regression Periods", ParameterType.Integer, DefaultValue = 20)]
        public int FastRegPeriods { get; set; }

        [Parameter("Fast Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPrice { get; set; }

        [Parameter("Fast Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public int FastSmoothPeriods { get; set; }

        [Parameter("Fast Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType FastSmoothType { get; set; }

        [Parameter("Slow Regression Periods", ParameterType.Integer, DefaultValue = 50)]
        public int SlowRegPeriods { get; set; }

        [Parameter("Slow Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPrice { get; set; }

        [Parameter("Slow Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public int SlowSmoothPeriods { get; set; }

        [Parameter("Slow Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SlowSmoothType { get; set; }

        #endregion


        #region Output
        [Output("Fast LRI", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries FastLri { get { return _fastIndicator.Line; } }

        [Output("Slow LRI", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries SlowLri { get { return _slowIndicator.Line; } }

        [Trigger("LRI Long Trend")]
        public ITriggerDataSeries LriLongTrend { get; set; }

        [Trigger("LRI Short Trend")]
        public ITriggerDataSeries LriShortTrend { get; set; }
        #endregion


        #region Overrides
        protected override void OnInitialize()
        {
            base.OnInitialize();

            //we calculate our fast and slow indicator inside the OnInitialize method
            _fastIndicator = CreateIndicator<LinearRegressionIndicator>(i =>
            {
                // Only the Fast parameters reach this instance; the slow one below is configured
                // separately.
                i.Price = FastPrice;
                i.RegPeriods = FastRegPeriods;
                i.SmoothPeriods = FastSmoothPeriods;
                i.SmoothType = FastSmoothType;
            });

            // Only the parameter values make this line the slower one; the code treats both
            // instances alike.
            _slowIndicator = CreateIndicator<LinearRegressionIndicator>(i =>
            {
                i.Price = SlowPrice;
                i.RegPeriods = SlowRegPeriods;
                i.SmoothPeriods = SlowSmoothPeriods;
                i.SmoothType = SlowSmoothType;
            });
        }


        protected override void OnCalculate(int index)
        {
            // FastLri first yields the long cross and SlowLri first the short one. Per the
            // description, each is also the exit for the opposite side.
            LongSignal[index] = All.Cross(FastLri, SlowLri, index);
            ShortSignal[index] = All.Cross(SlowLri, FastLri, index);

            // The comparisons are strict, so a bar where the two lines are equal sets neither
            // flag. Example: FastLri 101.2 and SlowLri 100.8 set only LriLongTrend.
            LriLongTrend[index] = FastLri[index] > SlowLri[index];
            LriShortTrend[index] = FastLri[index] < SlowLri[index];

            // Called after the signals and flags for this index are written, so it sees this bar's
            // values.
            SetBuySellTriggers(index);
        }
        #endregion
    }
}
