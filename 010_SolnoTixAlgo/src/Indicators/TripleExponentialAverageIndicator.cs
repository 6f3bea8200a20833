/*
 * Smooths the chosen price with three chained exponential averages of Maper bars. Trix is the
 * one-bar relative change of the third average, and TrixSignal is an exponential average of Trix
 * over TrixPer bars. Ma1, Ma2 and Ma3 are unplotted series because each stage averages the series
 * written by the stage before it at the same index.
 */
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    [Indicator("Triple Exponential Average (TRIX)", "{eb7c0df8-e628-4469-8d4f-6f6686bd209b}", Format = "TRIX (%mapr%,%maper%) = %TRIX%\n" +
"TRIX Signal (%TRIXper%) = %TRIXSignal% ", IsOverlay = false, Description = @"
Triple Exponential Average (TRIX)

Overview

Developed by Jack Hutson, the TRIX indicator is a triple-smoothed oscillator designed to eliminate cycles shorter than the selected indicator period. TRIX oscillates above and below a zero line like many other oscillators. However, it can also be used as a momentum indicator. When being used as a momentum indicator, positive values suggest that momentum may be increasing while negative values suggest that momentum may be decreasing.

Interpretation

Trades can be initiated when the TRIX indicator crosses the zero line. A signal line can also be used to generate trade signals. Divergence between the TRIX and price can also be an effective method of generating trades.
")]
    public class TripleExponentialAverageIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Mapr { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 15)]
        public int Maper { get; set; }

        [Parameter("Singal Line Periods", ParameterType.Integer, DefaultValue = 9)]
        public int TrixPer { get; set; }

        [Output("(TRIX)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Trix { get; set; }

        [Output("(TRIX Signal Line)", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IIndicatorDataSeries TrixSignal { get; set; }

        public IIndicatorDataSeries Ma1 { get; set; }
        public IIndicatorDataSeries Ma2 { get; set; }
        public IIndicatorDataSeries Ma3 { get; set; }

        IDataSeries _mapr;

        protected override void OnInitialize()
        {
            _mapr = this.CreateSeries(Mapr);
        }

        protected override void OnCalculate(int index)
        {
            // The order matters here: Ma2 reads Ma1[index] and Ma3 reads Ma2[index], so each must
            // be written first.
            Ma1[index] = All.Mov(index, _mapr, Maper, MovingAverageType.Exponential);
            Ma2[index] = All.Mov(index, Ma1, Maper, MovingAverageType.Exponential);
            Ma3[index] = All.Mov(index, Ma2, Maper, MovingAverageType.Exponential);

            // This is the third average one bar back, used as the base of the relative change.
            double denom = All.Ref(Ma3, index, -1);

            // The result is a fraction, not a percentage. Example: Ma3 of 101 against 100 on the
            // prior bar gives 0.01.
            Trix[index] = MathUtility.Div(Ma3[index] - denom, denom);

            // The signal line reads Trix at this index, so it must come after Trix is set.
            TrixSignal[index] = this.All.Mov(index, Trix, this.TrixPer, MovingAverageType.Exponential);
        }
    }
}
