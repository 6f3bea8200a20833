/*
 * Plots stepped resistance and support levels on the price chart. Each bar stores three series
 * over the same Lbp window: a simple moving average of the close, the highest high and the lowest
 * low. It then looks back for the most recent bar where the close crossed its average. A downward
 * cross fixes resistance at that bar's highest high, and an upward cross fixes support at that
 * bar's lowest low. Between crosses the levels repeat, which draws the points as flat steps.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator(
        "Support and Resistance",
        "{9afe5076-a218-4deb-bee4-161817a2e229}",
        Format = "Support (%LBP%) = %Sup%\r\nResistance (%LBP%) = %Res%",
        IsOverlay = true,
        Description = @"
Support and Resistance

Overview

Support levels indicate the price where the majority of investors believe that prices will move higher, while resistance levels indicate the price at which a majority of investors feel prices will move lower. Prices often tend to “bounce” off of these levels rather than break through them. However, once price has broken through a support or resistance level it is likely to continue moving in that direction until it encounters the next support or resistance level. 

An interesting phenomenon of support and resistance levels is that once a support level has been broken it often becomes a new resistance level and, alternatively, when a resistance level is broken it often becomes a new support level.

Another point of interest is that the more often a support or resistance level is “tested” (that is touched and bounced off of by price), the more significance that particular support or resistance level gains.

Implementation

Support and resistance levels can be calculated using several different methods: trend lines, Fibonacci ratios, pivot point calculations are just a few. AT Pro uses a different method to construct this “Support and Resistance” indicator. Resistance levels are calculated by finding the highest high value over the previous n-periods at each occurrence of the price crossing below an n-periods simple moving average of price. Support levels are calculated by finding the lowest low value over the previous n-periods at each occurrence of the price crossing above an n-periods simple moving average of price.
"
    )]
    public class SupportAndResistanceIndicator : Indicator
    {
        // High, low and close series, created in OnInitialize and read on every bar.
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        // Shared window length for the moving average, the highest high and the lowest low.
        [Parameter("Lookback Periods",
            ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Lbp { get; set; }

        [Output("(Resistance)", Style = LineStyle.Points, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries Res { get; set; }

        [Output("(Support) ", Style = LineStyle.Points, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Sup { get; set; }
        // Working series without Output attributes. They are stored per bar because All.Cross and
        // All.ValueWhen read them at earlier indexes as well as the current one.
        public IIndicatorDataSeries Mov1 { get; set; }
        public IIndicatorDataSeries Hhv1 { get; set; }
        public IIndicatorDataSeries Llv1 { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // These three lines must run before the ValueWhen lines, which read Mov1, Hhv1 and
            // Llv1 at the current index.
            Mov1[index] = All.Mov(index, _c, Lbp, MovingAverageType.Simple);
            Hhv1[index] = All.HHV(_h, index, Lbp);
            Llv1[index] = All.LLV(_l, index, Lbp);
            // All.Cross(Mov1, _c, x) takes the average as its first argument, which is the case of
            // the close moving below its average. The support line reverses the arguments for the
            // close moving above it, so swapping them would exchange the two events.
            Res[index] = All.ValueWhen(Hhv1, index, 1, x => All.Cross(Mov1, _c, x));
            Sup[index] = All.ValueWhen(Llv1, index, 1, x => All.Cross(_c, Mov1, x));
        }
    }
}
