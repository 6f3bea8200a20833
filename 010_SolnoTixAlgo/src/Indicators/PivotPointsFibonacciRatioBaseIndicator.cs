/*
 * Draws Fibonacci pivot levels. Each resistance and support line is the pivot point plus or minus
 * the cycle's high-low range times 0.382, 0.618 or 1.000. The pivot comes straight from the
 * calculator, and the base call loads _H and _L before the levels are computed.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    public abstract class PivotPointsFibonacciRatioBaseIndicator : PivotPointsBaseCalculator
    {
        [Output("(R3)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries Resistance3 { get; set; }

        [Output("(R2)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Resistance2 { get; set; }

        [Output("(R1)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries Resistance1 { get; set; }

        [Output("(Pivot Point)", Style = LineStyle.Solid, Thickness = 3, Color = OutputColor.Black)]
        public IIndicatorDataSeries PivotPoint { get { return Calculator.PivotPoint; } }

        [Output("(S1)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries Support1 { get; set; }

        [Output("(S2)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries Support2 { get; set; }

        [Output("(S3)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightRed)]
        public IIndicatorDataSeries Support3 { get; set; }

        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            // With pivot 100, high 110 and low 90, the range is 20, so R1 = 107.64, R2 = 112.36
            // and R3 = 120. The supports mirror them at 92.36, 87.64 and 80.
            Resistance1[index] = PivotPoint[index] + (_H - _L) * 0.382;
            Resistance2[index] = PivotPoint[index] + (_H - _L) * 0.618;
            Resistance3[index] = PivotPoint[index] + (_H - _L) * 1.000;

            Support1[index] = PivotPoint[index] - (_H - _L) * 0.382;
            Support2[index] = PivotPoint[index] - (_H - _L) * 0.618;
            Support3[index] = PivotPoint[index] - (_H - _L) * 1.000;
        }
    }
}
