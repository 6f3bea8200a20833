/*
 * Plots each bar's range by subtracting its low from its high; no parameters or child indicators
 * are involved.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("High Minus Low Indicator", "{4AD5BE86-1653-428F-9E62-AA316AA3E24E}", IsOverlay = false,
        Format = "High Minus Low = %Result%", Description =
            @"
High Minus Low Indicator

Overview

Returns the high price minus the low price.")]
    public class HighMinusLowIndicator : Indicator
    {
        #region Outputs

        [Output("High Minus Low", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Result { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _hSeries;
        private IDataSeries _lSeries;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // Both series are read at the same index; for example, a high of 105.5 and a low of
            // 103.2 give 2.3.
            Result[index] = _hSeries[index] - _lSeries[index];
        }

        #endregion
    }
}
