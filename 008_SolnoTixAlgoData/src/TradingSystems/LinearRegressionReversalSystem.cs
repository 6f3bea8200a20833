/*
 * Signals when a single linear-regression line changes direction. OnInitialize builds the
 * indicator. OnCalculate compares its Line with the values one and two bars back to set
 * pre-signals, then passes them through SignalRemove in opposite orders so longs and shorts are
 * filtered against each other. SetBuySellTriggers runs last.
 */
using System;
using System.Linq;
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
    [TradingSystem("Linear Regression Reversal System",
        "{42A4E86F-E655-45C5-BDC5-A3E41A22172F}",
        Format = "Linear Regression Reversal System\nLRI (%RegPeriods%,%Price%,%SmoothPeriods%,%SmoothType%) = %UpLine%",
        IsOverlay = true,
        Description =
@"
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

        #region Variables
        private LinearRegressionIndicator _indicator;
        #endregion
        

        #region Parameters
        [Parameter("LRI Regression Periods", ParameterType.Integer, DefaultValue = 13)]
        public int RegPeriods { get; set; }

        [Parameter("LRI Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("LRI Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("LRI Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion


        #region Output
        [Output("Linear Regression (Blue)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries UpLine { get { return _indicator.UpLine; } }

        [Output("Linear Regression (Red)", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries DownLine { get { return _indicator.DownLine; } }

        /// <summary>
        /// Private, because it is used only for the direction tests, while UpLine and DownLine are
        /// the drawn outputs.
        /// </summary>
        private IIndicatorDataSeries Line { get { return _indicator.Line; } }


        public ITriggerDataSeries PreLongSignal { get; set; }
        public ITriggerDataSeries PreShortSignal { get; set; }
        #endregion


        #region Overrides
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


        protected override void OnCalculate(int index)
        {
            // index + 1 and index + 2 are read as one and two bars back. A flat or rising line
            // counts as long; for example, 10 followed by 10 sets true.
            PreLongSignal[index] = Line[index] >= Line[index + 1];
            // A short needs two falls in a row, such as 12, 11, 10 from two bars back to now. A
            // single drop such as 10, 11, 10 sets neither pre-signal.
            PreShortSignal[index] = Line[index] < Line[index + 1] && Line[index + 1] < Line[index + 2];

            // Filtering always applies here: there is no SDS option to emit every pre-signal.
            LongSignal[index] = All.SignalRemove(PreLongSignal, PreShortSignal, index);
            ShortSignal[index] = All.SignalRemove(PreShortSignal, PreLongSignal, index);

            // Runs after both signals for this index are set.
            SetBuySellTriggers(index);
        }
        #endregion
    }
}
