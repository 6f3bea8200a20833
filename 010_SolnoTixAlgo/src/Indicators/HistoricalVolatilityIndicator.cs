/*
 * Estimates volatility from log price changes. OnCalculate stores the log of the chosen price at
 * index divided by the price at index + 1 in Tmp. It then scales the simple-average standard
 * deviation of Tmp over Period by a factor fixed in OnInitialize.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Historical Volatility Indicator", "{BD11F5EE-354E-4020-9428-9EF3B3CA0BBA}", IsOverlay = false,
        Format = "Historical Volatility = %Result%", Description =
            @"
Historical Volatility Indicator")]
    public class HistoricalVolatilityIndicator : Indicator
    {
        #region Input Variables

        [Parameter("Period", ParameterType.Integer, DefaultValue = 30, MinValue = 1, MaxValue = 1000)]
        public int Period { get; set; }

        [Parameter("StandardDeviations", ParameterType.Double, DefaultValue = 2, MinValue = 0.0001, MaxValue = 10.0)]
        public double StandardDeviations { get; set; }

        [Parameter("BarHistory", ParameterType.Integer, DefaultValue = 365, MinValue = 1, MaxValue = 9000000)]
        public int BarHistory { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        #endregion

        #region Outputs

        [Output("Historical Volatility", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkGreen)]
        public IIndicatorDataSeries Result { get; set; }

        public IIndicatorDataSeries Tmp { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _series;
        private double _k;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
            // With the defaults BarHistory 365 and StandardDeviations 2, _k is √365 × 2 ≈ 38.21.
            _k = Math.Sqrt(BarHistory) * StandardDeviations;
        }

        protected override void OnCalculate(int index)
        {
            // Tmp[index] is written before StdDev reads Tmp for this index. The log ratio passes
            // through All.IsNaN with 0, which covers NaN results such as a 0/0 ratio or the log of
            // a negative ratio.
            Tmp[index] = All.IsNaN(Math.Log(_series[index]/_series[index + 1]), 0);

            Result[index] = Indicators.StdDev(index, Tmp, Period, MovingAverageType.Simple)*_k;
        }

        #endregion
    }
}
