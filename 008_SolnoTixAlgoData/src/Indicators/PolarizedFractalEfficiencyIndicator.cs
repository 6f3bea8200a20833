/*
 * Compares, for each bar, the straight-line distance between the current price and the price
 * Length bars back with the summed lengths of the one-bar segments between them. The ratio is
 * signed by direction and then smoothed. Per-bar segment lengths are written to SeriesForSum so
 * the window sum can read earlier bars, the signed raw ratio goes into Series, and Pfe is an
 * exponential moving average of Series over Smooth bars.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using System;
using System.Linq;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Polarized Fractal Efficiency", "{82e3b717-2255-4a2d-9283-c2249cb24a2e}",
        Format ="Polarized Fractal Efficiency (%Price%,%length%,%smooth%) = %pfe%",
        IsOverlay = false,
        Description = @"
Polarized Fractal Efficiency

Overview

The Polarized Fractal Efficiency indicator (PFE) was developed by Hans Hannula.  It was introduced in the January 1994 issue of Technical Analysis of Stocks and Commodities magazine. The PFE is used to gauge how trendy or congested price action is. 

Interpretation

PFE readings above zero mean that the trend is up; the higher the value the more efficient (trendy) the upward movement is. PFE readings below zero mean that the trend is down; the lower the value the more efficient (trendy) the downward movement is. Readings around zero indicate choppy, less efficient movement.
")]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class PolarizedFractalEfficiencyIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 10)]
        public int Length { get; set; }

        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 5)]
        public int Smooth { get; set; }

        [Output("(PFE)", Thickness = 1, Color = OutputColor.DimGray, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Pfe { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        public IIndicatorDataSeries Series { get; set; }
        public IIndicatorDataSeries SeriesForSum { get; set; }

        protected override void OnCalculate(int index)
        {
             
           
            // Straight-line distance over Length bars. The horizontal leg is Length, one unit per bar,
            // matching the per-bar horizontal step used below.
            var s1 = Math.Sqrt(Math.Pow(All.Roc(index, _price, Length, RocMode.Points), 2) + Math.Pow(Length, 2));

            // Each segment is sqrt(change² + 1), so every entry is at least 1. Example with Length
            // 2: changes of +2 then -1 give segments of 2.236 and 1.414, so s2 = 3.650. The net
            // change of 1 gives s1 = sqrt(1 + 4) = 2.236, a ratio of about 61.3.
            SeriesForSum[index] = Math.Sqrt(Math.Pow(All.Roc(index, _price, 1, RocMode.Points), 2) + 1);

            var s2 = All.Sum(this.SeriesForSum, index, Length, true);

            // Only a Greater result of exactly 1 takes the positive branch; every other result
            // gives the negative sign. A perfectly straight move makes s1 equal s2 and yields
            // ±100.
            this.Series[index] = _price[index].Greater(All.Ref(_price, index, -Length)) == 1 ? (100.0 * s1 / s2) : (-100.0 * s1 / s2);



            // The raw ratio is noisy bar to bar, so the plotted value is its exponential average
            // over Smooth bars.
            Pfe[index] = All.Mov(index, this.Series, Smooth, MovingAverageType.Exponential);
        }
    }
}
