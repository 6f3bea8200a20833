/*
 * Builds upper and lower bands from five-bar high and low turning points, starting from simple
 * moving averages of the high and the low. OnInitialize creates the raw high and low series and
 * two MovingAverageSimpleIndicator instances that share Period. OnCalculate reads positions index
 * through index+4 and seeds each band from the matching average. It then sets the band to the
 * turning-point price when the pattern holds, or otherwise copies the band already stored at
 * index+1. Any band value still at zero is finally replaced by NaN.
 */
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Fractal Chaos Bands Indicator", "{9BDC0F30-0A68-4ED2-B9BB-7955E0977708}", Format = "Fractal Chaos Bands = %FractalChaosBandsLow% Fractal Chaos Bands High = %FractalChaosBandsHigh%", IsOverlay = false, Description = @"")]

    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Points)]
    public class FractalChaosBandsIndicator : Indicator
    {

        [Parameter("Period", DefaultValue = 14)]
        public int Period { get; set; }

        [Output("Fractal Chaos Bands High", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries FractalChaosBandsHigh { get; set; }

        [Output("Fractal Chaos Bands Low", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries FractalChaosBandsLow { get; set; }

        private IDataSeries _seriesHigh, _seriesLow;
        private MovingAverageSimpleIndicator _simpleMoovingAverageHigh, _simpleMoovingAverageLow;

        protected override void OnInitialize()
        {
            // A Period below 1 is replaced by 100 before the averages are built, so both averages
            // use the corrected value.
            if (Period < 1)
            {
                Period = 100;
            }
            _seriesHigh = CreateSeries(DataSeriesType.High);
            _seriesLow = CreateSeries(DataSeriesType.Low);
            _simpleMoovingAverageHigh = CreateIndicator<MovingAverageSimpleIndicator>(x => 
            {
                x.Period = Period;
                x.PriceType = DataSeriesType.High;
            });
            _simpleMoovingAverageLow = CreateIndicator<MovingAverageSimpleIndicator>(x =>
            {
                x.Period = Period;
                x.PriceType = DataSeriesType.Low;
            });
        }
        protected override void OnCalculate(int index)
        {
            // The final index gets zero bands and returns early, so the copy from index+1 further
            // down never runs at the last index.
            if (index == FractalChaosBandsHigh.Count - 1)
            { 
                FractalChaosBandsHigh[index] = 0;
                FractalChaosBandsLow[index] = 0;
                return;
            }
            double temp, tempLow;
            // Neighbouring highs and lows at offsets +1 to +4, with NaN turned into 0 by
            // All.IsNaN. hi and lo, taken at index+2, are the candidate turning points.
            var hi1 = All.IsNaN(_seriesHigh[index + 4], 0);
            var lo1 = All.IsNaN(_seriesLow[index + 4], 0);
            var hi2 = All.IsNaN(_seriesHigh[index + 3], 0);
            var lo2 = All.IsNaN(_seriesLow[index + 3], 0);
            var hi = All.IsNaN(_seriesHigh[index + 2], 0);
            var lo = All.IsNaN(_seriesLow[index + 2], 0);
            var hi3 = All.IsNaN(_seriesHigh[index + 1], 0);
            var lo3 = All.IsNaN(_seriesLow[index + 1], 0);

            FractalChaosBandsHigh[index] = _simpleMoovingAverageHigh.Result[index];

            FractalChaosBandsLow[index] = _simpleMoovingAverageLow.Result[index];

            // Only indices with more than five later positions get the band shifted: the high band
            // becomes hi plus the high average, and the low band becomes lo minus the low average.
            if(index < (FractalChaosBandsHigh.Count - 5))
            {
                FractalChaosBandsHigh[index] = hi + All.IsNaN(FractalChaosBandsHigh[index], 0);
                FractalChaosBandsLow[index] = lo - All.IsNaN(FractalChaosBandsLow[index], 0);
            }

            // hi counts as a turning point when it is strictly above the highs at index+4 and
            // index+3 and at least equal to those at index+1 and index. For highs 10, 11, 12, 11
            // and 10 at index through index+4, hi is 12 and passes the test.
            if (hi > hi1 && hi > hi2 && hi >= hi3 && hi >= _seriesHigh[index])                
            {
                temp = FractalChaosBandsHigh[index];
            }
            else
            {
                temp = 0;
            }

            if (lo < lo1 && lo < lo2 && lo <= lo3 && lo <= _seriesLow[index])
            {
                tempLow = FractalChaosBandsLow[index];
            }
            else
            {
                tempLow = 0;
            }
            // On a turning point temp equals the band, so the band becomes hi. Otherwise temp is
            // 0, and the band takes hi only if it is exactly 0; in every other case it copies the
            // band stored at index+1, with NaN read as 0.
            if (FractalChaosBandsHigh[index] == temp)
            {
                FractalChaosBandsHigh[index] = hi;
            }                
            else
            {
                FractalChaosBandsHigh[index] = All.IsNaN(FractalChaosBandsHigh[index + 1], 0);
            }
            
            if (FractalChaosBandsLow[index] == tempLow)
            {
                FractalChaosBandsLow[index] = lo;
            }
            else
            {
                FractalChaosBandsLow[index] = All.IsNaN(FractalChaosBandsLow[index + 1], 0);
            }

            // Any band still at 0 here, for example one copied from a zero or NaN neighbour, is
            // set to NaN.
            if (FractalChaosBandsLow[index] == 0)
            {
                FractalChaosBandsLow[index] = double.NaN;
            }

            if (FractalChaosBandsHigh[index] == 0)
            {
                FractalChaosBandsHigh[index] = double.NaN;
            }
        }
    }
}
