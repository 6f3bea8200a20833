/*
 * Generates crossover signals from two separately configured linear regression lines. OnInitialize
 * builds a fast and a slow LinearRegressionIndicator from the two parameter groups, and
 * OnCalculate compares their Line outputs on each bar. A cross of the fast line over the slow one
 * sets LongSignal and the reverse sets ShortSignal. Two trend flags record which line is on top
 * before SetBuySellTriggers runs.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Linear Regression Cross System", "{72E5A7A8-BB0B-4406-BB29-20ACAADC1E98}", IsOverlay = true,
        Format = @"Linear Regression Cross System
Fast LRI (%FastRegPeriods%,%FastPrice%,%FastSmoothPeriods%,%FastSmoothType%) = %FastLri%
Slow LRI (%SlowRegPeriods%,%SlowPrice%,%SlowSmoothPeriods%,%SlowSmoothType%) = %SlowLri%",
Description = @"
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
        /// <summary>
        /// The fast and slow roles come only from the parameter group each receives in
        /// OnInitialize; the code itself does not compare the two period settings.
        /// </summary>
        private LinearRegressionIndicator _fastIndicator;
        private LinearRegressionIndicator _slowIndicator;

        /// <summary>
        /// Defaults of 20 here and 50 for the slow group give the fast line the shorter regression
        /// window.
        /// </summary>
        [Parameter("Fast Regression Periods", ParameterType.Integer, DefaultValue = 20)]
        public Int32 FastRegPeriods { get; set; }

        [Parameter("Fast Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPrice { get; set; }

        [Parameter("Fast Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public Int32 FastSmoothPeriods { get; set; }

        [Parameter("Fast Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType FastSmoothType { get; set; }

        [Parameter("Slow Regression Periods", ParameterType.Integer, DefaultValue = 50)]
        public Int32 SlowRegPeriods { get; set; }

        [Parameter("Slow Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPrice { get; set; }

        [Parameter("Slow Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public Int32 SlowSmoothPeriods { get; set; }

        [Parameter("Slow Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SlowSmoothType { get; set; }

        /// <summary>
        /// The getter dereferences _fastIndicator, so this output and SlowLri can only be read
        /// after OnInitialize.
        /// </summary>
        [Output("Fast LRI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries FastLri
        {
            get { return _fastIndicator.Line; }
        }

        [Output("Slow LRI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries SlowLri
        {
            get { return _slowIndicator.Line; }
        }

        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        [Trigger("LRI Long Trend")]
        public ITriggerDataSeries LriLongTrend { get; set; }

        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        [Trigger("LRI Short Trend")]
        public ITriggerDataSeries LriShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _fastIndicator = CreateIndicator<LinearRegressionIndicator>(i =>
            {
                i.Price = FastPrice;
                i.RegPeriods = FastRegPeriods;
                i.SmoothPeriods = FastSmoothPeriods;
                i.SmoothType = FastSmoothType;
            });
            _slowIndicator = CreateIndicator<LinearRegressionIndicator>(i =>
            {
                i.Price = SlowPrice;
                i.RegPeriods = SlowRegPeriods;
                i.SmoothPeriods = SlowSmoothPeriods;
                i.SmoothType = SlowSmoothType;
            });
        }

        protected override void OnCalculate(Int32 index)
        {
            // Cross is called with the operands in opposite order for each side: fast over slow
            // sets LongSignal, and slow over fast (fast dropping below slow) sets ShortSignal.
            LongSignal[index] = All.Cross(FastLri, SlowLri, index);
            ShortSignal[index] = All.Cross(SlowLri, FastLri, index);

            // Strict comparisons leave both flags false on a bar where the lines are equal, e.g.
            // 101.2 and 101.2; with fast at 101.5 over slow at 101.2, only LriLongTrend is set.
            LriLongTrend[index] = FastLri[index] > SlowLri[index];
            LriShortTrend[index] = FastLri[index] < SlowLri[index];

            // Runs after this bar's signals have been written.
            SetBuySellTriggers(index);
        }
    }
}
