/*
 * Builds upper and lower fractal bands from bar highs and lows. OnInitialize binds the high and
 * low series and creates two simple moving average children on those prices; Algorithm calculates
 * these children before this class at each index. OnCalculate tests whether the bar at index + 2
 * is a fractal high or low against the two bars on each side of it. Where it is, that bar's price
 * becomes the band; otherwise the band stored at index + 1 is taken. A zero band is stored as NaN.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0.0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [Indicator("Fractal Chaos Bands Indicator", "{9BDC0F30-0A68-4ED2-B9BB-7955E0977708}",
        Format = "Fractal Chaos Bands = %FractalChaosBandsLow% Fractal Chaos Bands High = %FractalChaosBandsHigh%",
        IsOverlay = false, Description = "")]
    public class FractalChaosBandsIndicator : Indicator
    {
        #region Parameters

        [Parameter("Period", ParameterType.Integer, DefaultValue = 14)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("Fractal Chaos Bands High", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries FractalChaosBandsHigh { get; set; }

        [Output("Fractal Chaos Bands Low", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries FractalChaosBandsLow { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _seriesHigh;
        private IDataSeries _seriesLow;
        private MovingAverageSimpleIndicator _simpleMoovingAverageHigh;
        private MovingAverageSimpleIndicator _simpleMoovingAverageLow;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            // A Period below 1 is replaced with 100 before the two child averages copy it.
            if (Period < 1)
                Period = 100;

            _seriesHigh = CreateSeries(DataSeriesType.High);
            _seriesLow = CreateSeries(DataSeriesType.Low);
            _simpleMoovingAverageHigh =
                CreateIndicator<MovingAverageSimpleIndicator>(x =>
                {
                    x.Period = Period;
                    x.PriceType = DataSeriesType.High;
                });
            _simpleMoovingAverageLow =
                CreateIndicator<MovingAverageSimpleIndicator>(x =>
                {
                    x.Period = Period;
                    x.PriceType = DataSeriesType.Low;
                });
        }

        protected override void OnCalculate(int index)
        {
            // The last index only gets zeros, because the carry-forward further down reads the
            // bands at index + 1.
            if (index == FractalChaosBandsHigh.Count -1)
            {
                FractalChaosBandsHigh[index] = 0;
                FractalChaosBandsLow[index] = 0;
                return;
            }

            double currentIndicatorValue;

            // Neighbouring bars are read at index + 1 to index + 4 through All.IsNaN with 0 as its
            // second argument. f3 is the centre bar of the five-bar window.
            double f5High = All.IsNaN(_seriesHigh[index + 4], 0);
            double f5Low = All.IsNaN(_seriesLow[index + 4], 0);
            double f4High = All.IsNaN(_seriesHigh[index + 3], 0);
            double f4Low = All.IsNaN(_seriesLow[index + 3], 0);
            double f3High = All.IsNaN(_seriesHigh[index + 2], 0);
            double f3Low = All.IsNaN(_seriesLow[index + 2], 0);
            double f2High = All.IsNaN(_seriesHigh[index + 1], 0);
            double f2Low = All.IsNaN(_seriesLow[index + 1], 0);

            FractalChaosBandsHigh[index] = _simpleMoovingAverageHigh.Result[index];
            FractalChaosBandsLow[index] = _simpleMoovingAverageLow.Result[index];

            // Only when at least five more slots follow index is the band moved onto the centre
            // bar's price: the high band becomes f3High plus the average, and the low band becomes
            // f3Low minus it.
            if (index < FractalChaosBandsHigh.Count - 5)
            {
                FractalChaosBandsHigh[index] = f3High + All.IsNaN(FractalChaosBandsHigh[index], 0);
                FractalChaosBandsLow[index] = f3Low - All.IsNaN(FractalChaosBandsLow[index], 0);

            }

            if (f3High > f5High && f3High > f4High && f3High >= f2High && f3High >= _seriesHigh[index])
                currentIndicatorValue = FractalChaosBandsHigh[index];
            else
                currentIndicatorValue = 0;

            // The low test runs on its own, so an outside bar can be a high and a low fractal.
            double lowIndicatorValue;
            if (f3Low < f5Low && f3Low < f4Low && f3Low <= f2Low && f3Low <= _seriesLow[index])
                lowIndicatorValue = FractalChaosBandsLow[index];
            else
                lowIndicatorValue = 0;

            // With a high fractal the test matches and the band takes f3High; for example, highs
            // of 9 at index, then 9, 10, 9, 8 give 10. With no fractal it still matches when the
            // band is 0; otherwise the band at index + 1 is copied.
            if (FractalChaosBandsHigh[index] == currentIndicatorValue)
                FractalChaosBandsHigh[index] = f3High;
            else
                FractalChaosBandsHigh[index] = All.IsNaN(FractalChaosBandsHigh[index + 1], 0);

            if (FractalChaosBandsLow[index] == lowIndicatorValue)
                FractalChaosBandsLow[index] = f3Low;
            else
                FractalChaosBandsLow[index] = All.IsNaN(FractalChaosBandsLow[index + 1], 0);

            // A zero from any branch, including a zero carried from index + 1, is stored as NaN.
            if (FractalChaosBandsLow[index] == 0)
                FractalChaosBandsLow[index] = double.NaN;

            if (FractalChaosBandsHigh[index] == 0)
                FractalChaosBandsHigh[index] = double.NaN;
        }

        #endregion
    }
}
