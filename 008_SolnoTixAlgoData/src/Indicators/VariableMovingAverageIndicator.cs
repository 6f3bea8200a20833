/*
 * Builds an overlay average of a chosen price that adapts to momentum. The absolute Indicators.CMO
 * reading over Periods sets a factor k. Indicators.VIDYA then blends the current price with the
 * VMA value held at index + 1.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Variable Moving Average",
        "{D25D4D1F-EF55-4DE8-9A9E-1A63AE7C088B}",
        Format = "Variable Moving Average(%Price%,%Periods%) = %VMA%", 
        IsOverlay = true, 
        Description = @"
Variable Moving Average

Overview:
A Variable Moving Average is an exponential moving average that adjusts to volatility.

Interpretation:
A Moving Average is most often used to average values for a smoother representation of the underlying price or indicator.
")]
    public class VariableMovingAverageIndicator : Indicator
    {
        IDataSeries _series;

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Periods { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Output("VMA", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries VMA { get; set; }

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The absolute reading is divided by 100; for example, a reading of -40 gives k = 0.4.
            double k = Math.Abs(Indicators.CMO(index, _series, Periods)) / 100;

            double prevVMA = VMA[index + 1];
            // A NaN neighbour value is replaced by 0, so VIDYA always receives a number for the
            // earlier value.
            double prevVMA1 = Double.IsNaN(prevVMA) ? 0 : prevVMA;
            double vidya = Indicators.VIDYA(k, _series[index], prevVMA1, 1);

            // A NaN result is stored as 0 except at the last slot, VMA.Count - 1, where NaN is
            // kept.
            double value = Double.IsNaN(vidya) &&
                    index != VMA.Count - 1 ? 0 : vidya;
            VMA[index] = value;
        }
    }
}
