/*
 * Outputs the signed distance from the truncated price to the nearer of two candidates: the first
 * value found searching downward and the first found searching upward for which All.IsPrimeNumer
 * returns true. It uses the same truncation, scaling and searches as PrimeNumberBandsIndicator,
 * applied to one chosen price series.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Prime Number Oscillator Indicator", "{58A62DD8-466A-4084-8AEF-065EC13449A2}", IsOverlay = false,
        Format ="Prime Number Oscillator = %Result%",
        Description = @"
Prime Number Oscillator Indicator
")]
    public class PrimeNumberOscilatorIndicator : Indicator
    {
        IDataSeries _series;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Output("Prime Number Oscillator", Thickness = 1, Color = OutputColor.Aquamarine, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Result { get; set; }

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            var value = (long)_series[index];
            if (value < 10 ) value *= 10;
            // Both candidates start at 0, so a search that finds nothing leaves a candidate whose
            // distance equals the absolute value.
            var pi  = 0L;

            var bpvalue = 0L ;

            // Bottom
            for (var i = value; i > 1 ; i--)
            {
                if (this.All.IsPrimeNumer(i))
                {
                    bpvalue = i;
                    break;
                }
            }

            // Top 
            for (var i = value; i != value * 2; i++)
            {
                if (this.All.IsPrimeNumer(i))
                {
                    pi = i;
                    break;
                }
            }

            // Ties go to the lower candidate because the comparison is strict. Example: a value of
            // 70 with searches stopping at 67 and 71 gives distances of 3 and 1, so Result is 70 -
            // 71 = -1. If the value itself passes the check, both searches stop there and Result
            // is 0.
            if (Math.Abs(value - pi)  < Math.Abs(value - bpvalue) )
                Result[index] = value - pi;
            else
                Result[index] = value - bpvalue;
        }
    }
}
