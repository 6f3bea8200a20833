/*
 * Computes the Aroon Oscillator as Aroon Up minus Aroon Down. It recalculates both lines from the
 * high and low series inside each OnCalculate call instead of reading the Aroon indicator's
 * outputs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Aroon Oscillator", "{44ABD59C-6184-4CBD-9751-50AD14CD8E4A}", Format = "Aroon Oscillator (%Period%) = %AroonOsc%", IsOverlay = false, Description = "Aroon Oscillator\n\nOverview\n\nThe Aroon Oscillator is derived from the Aroon Indicator. The Aroon Oscillator is constructed by subtracting Aroon(down) from Aroon(up). Since Aroon(up) and Aroon(down) oscillate between 0 and +100, the Aroon Oscillator oscillates between -100 and +100.\n\nInterpretation\n\nThe Aroon Oscillator indicates and upward trend when it is above zero and a downward trend when it is below zero. The farther away the oscillator is from the zero line, the stronger the trend.")]
    [LevelLine(-50, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    [LevelLine(50, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class AroonOscillator : Indicator
    {
        /// <summary>
        /// High and low series created in OnInitialize; OnCalculate depends on them being set
        /// before it runs.
        /// </summary>
        IDataSeries _h;
        IDataSeries _l;
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        [Output("Aroon Osc", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries AroonOsc { get; set; }
        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }
        protected override void OnCalculate(int index)
        {
            // Uses the same percent formula as the Aroon indicator, with the division done through
            // All.Div instead of the / operator.
            var AroonUp = All.Div(Period - AnalysisTools.hhvbars(_h, index, Period + 1), (double)Period) * 100;
            var AroonDown = All.Div(Period - AnalysisTools.llvbars(_l, index, Period + 1), (double)Period) * 100;
            // Only the difference is stored as output. With Aroon Up at 100 and Aroon Down at 30,
            // the histogram bar is 70, and the level lines at -50, 0 and 50 mark its scale.
            AroonOsc[index] = AroonUp - AroonDown;
        }
    }
}
