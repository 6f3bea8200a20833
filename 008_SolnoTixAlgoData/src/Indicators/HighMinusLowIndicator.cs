/*
 * Outputs each bar's range, its high minus its low, with no lookback, so every value depends on
 * one bar only.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "High Minus Low Indicator",
        "{4AD5BE86-1653-428F-9E62-AA316AA3E24E}",
        IsOverlay = false,
        Format = "High Minus Low = %Result%",
        Description =
            @"
High Minus Low Indicator

Overview

Returns the high price minus the low price.")]
    public class HighMinusLowIndicator : Indicator
    {
        /// <summary>
        /// High and low series created in OnInitialize; OnCalculate reads both at the same index.
        /// </summary>
        private IDataSeries _hSeries;

        private IDataSeries _lSeries;

        [OutputAttribute(
            "High Minus Low",
            Style = LineStyle.Solid,
            Thickness = 1,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries Result { get; set; }

        protected override void OnInitialize()
        {
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // A bar with equal high and low yields 0; with a high of 10.5 and a low of 9.75 the
            // result is 0.75.
            Result[index] = _hSeries[index] - _lSeries[index];
        }
    }
}
