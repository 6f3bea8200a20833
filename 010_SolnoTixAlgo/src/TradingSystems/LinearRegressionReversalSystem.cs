/*
 * Signals turns in a single linear regression line. On each bar OnCalculate compares the
 * indicator's Line with its earlier values, marks an upturn or a two-bar decline, and passes both
 * marks through All.SignalRemove to set LongSignal and ShortSignal. There is no SDS choice here:
 * the SignalRemove path is used on every bar.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Linear Regression Reversal System", "{42A4E86F-E655-45C5-BDC5-A3E41A22172F}", IsOverlay = true,
        Format = @"Linear Regression Reversal System
LRI (%RegPeriods%,%Price%,%SmoothPeriods%,%SmoothType%) = %UpLine%",
Description = @"
Overview

This trading system uses the Linear Regression Indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = LRI turns from red to blue

Long Exit = LRI turns from blue to red

Short Entry = LRI turns from blue to red

Short Exit = LRI turns from red to blue

")]
    public class LinearRegressionReversalSystem : ExtendedTradingSystem
    {
        private LinearRegressionIndicator _indicator;

        [Parameter("LRI Regression Periods", ParameterType.Integer, DefaultValue = 13)]
        public Int32 RegPeriods { get; set; }

        [Parameter("LRI Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("LRI Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public Int32 SmoothPeriods { get; set; }

        [Parameter("LRI Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        [Output("Linear Regression (Blue)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpLine
        {
            get { return _indicator.UpLine; }
        }

        [Output("Linear Regression (Red)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownLine
        {
            get { return _indicator.DownLine; }
        }

        /// <summary>
        /// Private view of the combined line; the blue and red outputs are separate series from the
        /// indicator, while the signal rules read only this one.
        /// </summary>
        private IIndicatorDataSeries Line
        {
            get { return _indicator.Line; }
        }

        public ITriggerDataSeries PreLongSignal { get; set; }
        public ITriggerDataSeries PreShortSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<LinearRegressionIndicator>(i =>
            {
                i.Price = Price;
                i.RegPeriods = RegPeriods;
                i.SmoothPeriods = SmoothPeriods;
                i.SmoothType = SmoothType;
            });
        }

        protected override void OnCalculate(Int32 index)
        {
            PreLongSignal[index] = Line[index] >= Line[index + 1];
            PreShortSignal[index] = Line[index] < Line[index + 1] && Line[index + 1] < Line[index + 2];

            // Each call gets its own mark first and the opposing mark second; both marks for this
            // bar are already set above.
            LongSignal[index] = All.SignalRemove(PreLongSignal, PreShortSignal, index);
            ShortSignal[index] = All.SignalRemove(PreShortSignal, PreLongSignal, index);

            SetBuySellTriggers(index);
        }
    }
}
