/*
 * Plots stepped resistance and support lines from the bar highs, lows and closes. On each bar it
 * first fills three helper series: a simple average of the close, and the All.HHV and All.LLV
 * values over Lbp bars. It then uses All.ValueWhen to take a helper value at a bar where All.Cross
 * holds between the close and its average. Resistance and support differ only in which helper they
 * sample and in the order of the two series passed to All.Cross.
 */
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator(
      "Support and Resistance",
      "{9afe5076-a218-4deb-bee4-161817a2e229}",
      Format = "Support (%LBP%) = %Sup%\nResistance (%LBP%) = %Res%",
      IsOverlay = true,
      Description = @"
Support and Resistance

Overview

Support levels indicate the price where the majority of investors believe that prices will move higher, while resistance levels indicate the price at which a majority of investors feel prices will move lower. Prices often tend to “bounce” off of these levels rather than break through them. However, once price has broken through a support or resistance level it is likely to continue moving in that direction until it encounters the next support or resistance level. 

An interesting phenomenon of support and resistance levels is that once a support level has been broken it often becomes a new resistance level and, alternatively, when a resistance level is broken it often becomes a new support level.

Another point of interest is that the more often a support or resistance level is “tested” (that is touched and bounced off of by price), the more significance that particular support or resistance level gains.

Implementation

Support and resistance levels can be calculated using several different methods: trend lines, Fibonacci ratios, pivot point calculations are just a few. AT Pro uses a different method to construct this “Support and Resistance” indicator. Resistance levels are calculated by finding the highest high value over the previous n-periods at each occurrence of the price crossing below an n-periods simple moving average of price. Support levels are calculated by finding the lowest low value over the previous n-periods at each occurrence of the price crossing above an n-periods simple moving average of price.
")]
    public class SupportAndResistanceIndicator : Indicator
    {
        #region Variables

        // High, low and close series, created once in OnInitialize and shared by the helper
        // calculations.
        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;


        #endregion

        #region Parameters

        // Single window length, used for the average and for both All.HHV and All.LLV. The
        // attribute limits it to 1 through 9999.
        [Parameter("Lookback Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Lbp { get; set; }

        #endregion

        #region Outputs

        [Output("(Resistance)", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 2)]
        public IIndicatorDataSeries Res { get; set; }

        [Output("(Support) ", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 2)]
        public IIndicatorDataSeries Sup { get; set; }

        // Helper series with no Output attribute. They are stored per bar because All.ValueWhen
        // and All.Cross receive whole series and evaluate them at the indexes x supplied through
        // the lambdas.
        public IIndicatorDataSeries Mov1 { get; set; }
        public IIndicatorDataSeries Hhv1 { get; set; }
        public IIndicatorDataSeries Llv1 { get; set; }

        #endregion

        #region Indicator Members

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // These three writes must come before the ValueWhen calls below, which may read the
            // helpers at the current index.
            Mov1[index] = All.Mov(index, _c, Lbp, MovingAverageType.Simple);
            Hhv1[index] = All.HHV(_h, index, Lbp);
            Llv1[index] = All.LLV(_l, index, Lbp);

            // The lambda receives a bar index x from All.ValueWhen and tests All.Cross there. Mov1
            // is passed first here and second in the support line, which is the only difference
            // besides the sampled helper.
            Res[index] = All.ValueWhen(Hhv1, index, 1, x => All.Cross(Mov1, _c, x));
            Sup[index] = All.ValueWhen(Llv1, index, 1, x => All.Cross(_c, Mov1, x));
        }

        #endregion
    }
}
