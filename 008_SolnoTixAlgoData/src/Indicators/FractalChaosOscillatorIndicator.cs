/*
 * Marks five-bar turning points with one value per bar. OnCalculate writes 1 where the high at
 * index+2 tops its neighbours, -1 where the low at index+2 undercuts them, and 0 otherwise, using
 * the raw high and low series made in OnInitialize.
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
    [Indicator("Fractal Chaos Oscillator Indicator", "{9D852670-D36A-45A6-B7B8-17272971F906}", Format = "Fractal Chaos Oscillator = %FractalChaosOscillator%", IsOverlay = false, Description = @"")]

    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Points)]
    public class FractalChaosOscillatorIndicator : Indicator
    {
        [Parameter("Period", DefaultValue = 10)]
        public int Period { get; set; }

        [Output("Fractal Chaos Oscillator", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries FractalChaosOscillator { get; set; }

        private IDataSeries _seriesHigh, _seriesLow;

        protected override void OnInitialize()
        {
            // A Period below 1 is replaced by 100.
            if (Period < 1)
            {
                Period = 100;
            }
            _seriesHigh = CreateSeries(DataSeriesType.High);
            _seriesLow = CreateSeries(DataSeriesType.Low);
        }
        protected override void OnCalculate(int index)
        {
            FractalChaosOscillator[index] = 0;
            // Unlike the bands indicator, these reads do not pass through All.IsNaN, so NaN
            // neighbours reach the comparisons, and any comparison with NaN is false.
            var hi1 = _seriesHigh[index + 4];
            var lo1 = _seriesLow[index + 4];
            var hi2 = _seriesHigh[index + 3];
            var lo2 = _seriesLow[index + 3];
            var hi = _seriesHigh[index + 2];
            var lo = _seriesLow[index + 2];
            var hi3 = _seriesHigh[index + 1];
            var lo3 = _seriesLow[index + 1];

            if (hi > hi1 && hi > hi2 && hi >= hi3 && hi >= _seriesHigh[index])
            {
                FractalChaosOscillator[index] = 1;
            }

            // The low test runs second, so when both patterns hold at the same index the value
            // stored is -1.
            if (lo < lo1 && lo < lo2 && lo <= lo3 && lo <= _seriesLow[index])
            {
                FractalChaosOscillator[index] = -1;
            }
        }
    }
}
