/*
 * Computes the Vertical Horizontal Filter of a chosen price. It divides the spread between the
 * highest and lowest value over Period bars by the total of absolute changes between neighbouring
 * values in the same window.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Vertical Horizontal Filter",
        "{5FA2C9F9-8C06-44CD-9C46-D97EE78E0A45}",
        Format = "Vertical Horizontal Filter(%Price%,%Period%) = %VHF%",
        IsOverlay = false,
        Description = @"
Vertical Horizontal Filter

Overview:
The Vertical Horizontal Filter (VHF) identifies whether a market is in a trending or choppy movement phase.

Interpretation:
The VHF indicator is most commonly used as an indicator of market volatility. It is also frequently used as a component for other technical indicators.
")]
    public class VerticalHorizontalFilterIndicator : Indicator
    {
        IDataSeries _series;

        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Output("VHF", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries VHF { get; set; }

        /// <summary>
        /// Holds the absolute difference between slots index + 1 and index; it is written before
        /// All.Sum reads it on this bar.
        /// </summary>
        public IIndicatorDataSeries DiffSeries { get; set; }

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            DiffSeries[index] = Math.Abs(_series[index + 1] - _series[index]);
            double hhv = All.HHV(_series, index, Period);
            double llv = All.LLV(_series, index, Period);
            double sum = All.Sum(DiffSeries, index, Period, false);
            // Example: highest 12, lowest 10 and summed changes 4 give 0.5. Back-and-forth moves
            // raise the sum and lower the value.
            VHF[index] = Math.Abs(hhv - llv) / sum;
        }
    }
}
