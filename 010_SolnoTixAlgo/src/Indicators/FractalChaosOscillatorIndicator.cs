/*
 * Marks fractal turning points. Each index gets 1 when the bar at index + 2 has a high strictly
 * above those at index + 3 and index + 4 and no lower than those at index and index + 1. It gets
 * -1 for the mirror test on lows, and 0 otherwise.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0.0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [Indicator("Fractal Chaos Oscillator Indicator", "{9D852670-D36A-45A6-B7B8-17272971F906}",
        Format = "Fractal Chaos Oscillator = %FractalChaosOscillator%", IsOverlay = false, Description = "")]
    public class FractalChaosOscillatorIndicator : Indicator
    {
        #region Parameters

        [Parameter("Period", ParameterType.Integer, DefaultValue = 10)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("Fractal Chaos Oscillator", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries FractalChaosOscillator { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _seriesHigh;
        private IDataSeries _seriesLow;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            // A Period below 1 is reset to 100.
            if (Period < 1)
                Period = 100;

            _seriesHigh = CreateSeries(DataSeriesType.High);
            _seriesLow = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The zero default stands unless a test below matches. The low test runs second, so a
            // bar that passes both tests ends as -1.
            FractalChaosOscillator[index] = 0;

            // Unlike the bands indicator, these reads are not passed through All.IsNaN.
            double f5High = _seriesHigh[index + 4];
            double f5Low = _seriesLow[index + 4];
            double f4High = _seriesHigh[index + 3];
            double f4Low = _seriesLow[index + 3];
            double f3High = _seriesHigh[index + 2];
            double f3Low = _seriesLow[index + 2];
            double f2High = _seriesHigh[index + 1];
            double f2Low = _seriesLow[index + 1];

            if (f3High > f5High && f3High > f4High && f3High >= f2High && f3High >= _seriesHigh[index])
                FractalChaosOscillator[index] = 1;

            if (f3Low < f5Low && f3Low < f4Low && f3Low <= f2Low && f3Low <= _seriesLow[index])
                FractalChaosOscillator[index] = -1;
        }

        #endregion
    }
}
