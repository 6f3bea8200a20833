/*
 * Plots the standard deviation of the chosen price over Periods bars, as returned by
 * Indicators.StdDev with MaType, multiplied by StandardDeviations. There are no helper series, so
 * each bar's value depends only on the price series and the parameters.
 */
using System;
using System.Drawing;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators 
{
    [IndicatorAttribute("Standard Deviations", "{9281D2E4-4A3C-4CB2-8F40-1A525DC8DD3A}",
                        Description = @"
Standard Deviations

Overview:
Standard Deviation is a common statistical calculation that measures volatility. Other technical indicators are often calculated using standard deviations.

Interpretation:
Major highs and lows often accompany extreme volatility. High values of standard deviations indicate that the price or indicator is more volatile than usual.
", 
                        Format = "Standard Deviations(%Price%,%Periods%,%StandardDeviations%,%MaType%) = %StDev%", 
                        IsOverlay = false)]
    public class StandardDeviationsIndicator : Indicator
    {
        IDataSeries _p;

        /// <summary>
        /// Periods is limited to 1 to 100 bars. The multiplier below is limited to 0.0001 to 10, so
        /// the multiplier itself is never zero.
        /// </summary>
        [ParameterAttribute("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Periods { get; set; }

        [ParameterAttribute("StandardDeviations", ParameterType.Double, DefaultValue = 2, MinValue = 0.0001, MaxValue = 10.0)]
        public double StandardDeviations { get; set; }

        /// <summary>
        /// The price defaults to the open, unlike the close or median used as defaults elsewhere in
        /// these indicators.
        /// </summary>
        [ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [ParameterAttribute("Moving Average Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MaType { get; set; }

        [OutputAttribute("StDev", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries StDev { get; set; }


        protected override void OnInitialize()
        {
            _p = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // This is plain scaling: a deviation of 1.5 with the default multiplier 2 plots 3.
            StDev[index] = Indicators.StdDev(index, _p, Periods, MaType) * StandardDeviations;
        }
    }
}
