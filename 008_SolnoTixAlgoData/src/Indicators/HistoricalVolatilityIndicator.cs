/*
 * Measures volatility as the simple standard deviation of log price ratios, scaled by a constant.
 * Each bar stores ln(price / previous price) in Tmp. It then takes the deviation of Tmp over
 * Period bars and multiplies it by _k, which OnInitialize computes once from BarHistory and
 * StandardDeviations.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "Historical Volatility Indicator",
        "{BD11F5EE-354E-4020-9428-9EF3B3CA0BBA}",
        IsOverlay = false,
        Format = "Historical Volatility = %Result%",
        Description = @"
Historical Volatility Indicator")]
    public class HistoricalVolatilityIndicator : Indicator
    {
        private IDataSeries _series;

        /// <summary>
        /// Set only in OnInitialize; OnCalculate never recomputes it, so it reflects BarHistory and
        /// StandardDeviations as they were then.
        /// </summary>
        private double _k;

        #region Parameters

        [ParameterAttribute(
            "Period",
            ParameterType.Integer,
            DefaultValue = 30,
            MinValue = 1,
            MaxValue = 1000)]
        public int Period { get; set; }

        [ParameterAttribute(
            "StandardDeviations",
            ParameterType.Double,
            DefaultValue = 2,
            MinValue = 0.0001,
            MaxValue = 10.0)]
        public double StandardDeviations { get; set; }

        [ParameterAttribute(
            "BarHistory",
            ParameterType.Integer,
            DefaultValue = 365,
            MinValue = 1,
            MaxValue = 9000000)]
        public int BarHistory { get; set; }

        /// <summary>
        /// Defaults to the open; whichever type is chosen is read through the same _series.
        /// </summary>
        [ParameterAttribute(
            "Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        #endregion Parameters

        #region Output Series

        [OutputAttribute(
            "Historical Volatility",
            Style = LineStyle.Solid,
            Thickness = 1,
            Color = OutputColor.Green)]
        public IIndicatorDataSeries Result { get; set; }

        #endregion Output Series

        #region Series

        /// <summary>
        /// Holds the log ratios as a series because StdDev needs the last Period of them, not just
        /// the current one.
        /// </summary>
        public IIndicatorDataSeries Tmp { get; set; }

        #endregion Series

        #region On Initialize / Calculate

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
            // With the defaults, sqrt(365) ≈ 19.105 times 2 gives about 38.21, so a deviation of
            // 0.01 plots as about 0.382.
            _k = Math.Sqrt(BarHistory) * StandardDeviations;
        }

        protected override void OnCalculate(int index)
        {
            // Natural log of the ratio of this price to the previous one; a NaN such as 0/0 is
            // replaced with 0 so the standard deviation keeps going.
            Tmp[index] = All.IsNaN(Math.Log(_series[index] / _series[index + 1]), 0);
            Result[index] = All.StdDev(index, Tmp, Period, MovingAverageType.Simple) * _k;
        }

        #endregion On Initialize / Calculate
    }
}
